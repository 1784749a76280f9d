    /*
     * Holds one entry's English and French DN text together with its symbol.
     */
    namespace SoldeTo.Common.DTO
    {
    	public class HeadingOrSymbol
    	{
    		public string EnglishDN { get; set; }

    		public string FrenchDN { get; set; }

    		public string Symbol { get; set; }
    	}
    }
