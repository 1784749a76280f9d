/*
 * Wraps a list of HeadingOrSymbol entries so they can be passed around as one object.
 */
using System.Collections.Generic;

    namespace SoldeTo.Common.DTO
    {
    	public class HeadingsAndSymbols
    	{
    		public List<HeadingOrSymbol> List { get; set; }
    	}
    }
