/*
 * Empty IShmooTest implementation with only a parameterless constructor.
 */
namespace DALDETIA.Test.Shmoo
{
	public class CShmooTest : IShmooTest
	{
		public CShmooTest()
		{
		}
	}
}
