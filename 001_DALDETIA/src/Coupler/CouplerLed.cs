namespace DALDETIA.Coupler
{
	/// <summary>
//Classe regroupant les proprietes des Leds du Coupleur
/// </summary>
public class CouplerLed
{
   /// <summary>
   /// Both values are stored as given, unchecked; private setters make them read-only outside this
   /// class.
   /// </summary>
   public CouplerLed(string ledName, int ledValue)
   {
     Name = ledName;
     Value = ledValue;
   }
	
	/// <summary>
	/// Gets the Led Value
	/// </summary>
	public int Value { get ; private set ; }
	
	/// <summary>
	/// Gets the Led Name
	/// </summary>
	public string Name { get; private set ; }
}
}
