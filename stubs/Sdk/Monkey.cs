// Stands in for the publisher's licensed-edition (ban hao) switches; the edition is off.
namespace Assets.Scripts.data
{
	public static class MonkeyForBanhao
	{
		/// <summary>Whether the licensed-edition renaming applies (off).</summary>
		public static bool USEBANHAO = false;

		/// <summary>Set once the first start has created the record store.</summary>
		public static bool IsCreateRecordStoreOK;
	}

	public static class MonkeyGaojiChange
	{
		/// <summary>The licensed-edition name change; the stand-in keeps the name.</summary>
		public static string GetChangeToStr(string str)
		{
			return str;
		}
	}
}
