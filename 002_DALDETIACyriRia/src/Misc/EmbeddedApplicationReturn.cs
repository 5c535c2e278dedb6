/*
 * Wraps an embedded application's return message; the empty constructor leaves ReturnMessage null.
 */
namespace DALDETIA.CyriRia.Misc
{
    public class EmbeddedApplicationReturn
    {
        public string ReturnMessage { get; set; }

        public EmbeddedApplicationReturn()
        {
        }

        public EmbeddedApplicationReturn(string message)
        {
            ReturnMessage = message;
        }
    }
}
