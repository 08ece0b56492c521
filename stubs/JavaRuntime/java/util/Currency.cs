// Replacement for the Java runtime (JDK): java.util.Currency, the currency of a country, handing on to System.Globalization.RegionInfo.

using System.Globalization;

namespace java.util
{
	[global::System.Serializable]
	public sealed class Currency : java.lang.Object, java.io.Serializable.__Interface
	{
		private readonly string currencyCode;
		private readonly string country;
		private readonly string localSymbol;

		private Currency(string currencyCode, string country, string localSymbol)
		{
			this.currencyCode = currencyCode;
			this.country = country;
			this.localSymbol = localSymbol;
		}

		public static Currency getInstance(Locale locale)
		{
			string country = locale.getCountry();
			if (country.Length == 0)
			{
				throw new java.lang.IllegalArgumentException();
			}
			RegionInfo region;
			try
			{
				region = new RegionInfo(country);
			}
			catch (global::System.ArgumentException)
			{
				throw new java.lang.IllegalArgumentException();
			}
			return new Currency(region.ISOCurrencySymbol, country, region.CurrencySymbol);
		}

		// The symbol in the default locale: the country's own symbol where the default locale is of that country, else the ISO code.
		public string getSymbol()
		{
			return Locale.getDefault().getCountry() == country ? localSymbol : currencyCode;
		}

		public override string toString()
		{
			return currencyCode;
		}
	}
}
