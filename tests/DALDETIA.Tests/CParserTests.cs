/*
 * Tests CParser's reply rules: Parse takes the second token as the hexadecimal status and the
 * tokens after it as arguments, and throws CMPException with a distinct error code for each kind
 * of malformed reply; CheckCommandInAnswer checks an answer against the command it answers.
 */
using DALDETIA.CyriRia.Communicator;
using MPModel.Enums;
using MPModel.Exceptions;
using Xunit;

namespace DALDETIA.Tests
{
    /// <summary>
    /// The reply rules every command rests on: "WORD XXXX data…", XXXX the hexadecimal status.
    /// </summary>
    public class CParserTests
    {
        [Fact]
        public void ParseReadsHexStatusAndDataTokens()
        {
            var result = CParser.Parse("GTRI 001C\r\n");
            Assert.Equal(0x1C, result.ErrorCode);
            // A reply with only a word and a status gives null arguments, not an empty array.
            Assert.Null(result.GetArgs());

            // The double space before "1.00" yields no empty argument, and the trailing "\r\n"
            // does not stay on the last one.
            result = CParser.Parse("HELO 0000 MP 300  1.00 2.00\r\n");
            Assert.Equal(0, result.ErrorCode);
            Assert.Equal(new[] { "MP", "300", "1.00", "2.00" }, result.GetArgs());
        }

        /// <summary>
        /// Null gives BadParameter, blank text gives NbParamNotEnough, and a lone word or a status
        /// that is not hex ("ZZ") gives AnswerFormatError.
        /// </summary>
        [Theory]
        [InlineData(null, EErrorCode.BadParameter)]
        [InlineData("   ", EErrorCode.NbParamNotEnough)]
        [InlineData("HELO", EErrorCode.AnswerFormatError)]
        [InlineData("HELO ZZ 1", EErrorCode.AnswerFormatError)]
        public void ParseRejectsMalformedReplies(string reply, EErrorCode expected)
        {
            var error = Assert.Throws<CMPException>(() => CParser.Parse(reply));
            Assert.Equal((int)expected, error.ErrorCode);
        }

        [Fact]
        public void CheckCommandInAnswerComparesTheCommandWordOnly()
        {
            // Only the first word counts: the "1 3" arguments and the "\r" terminator are ignored,
            // but a different word (CPGV) fails.
            Assert.True(CParser.CheckCommandInAnswer("CPGP 0000 5000\r\n", "CPGP 1 3\r"));
            Assert.False(CParser.CheckCommandInAnswer("CPGV 0000 5000", "CPGP 1 3\r"));
            // Both an "ERR#" answer and a null answer are accepted for any command.
            Assert.True(CParser.CheckCommandInAnswer("ERR# 0001", "CPGP 1 3\r"));
            Assert.True(CParser.CheckCommandInAnswer(null, "CPGP 1 3"));
        }
    }
}
