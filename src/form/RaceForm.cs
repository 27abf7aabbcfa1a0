using main;

namespace form
{
	/// <summary>
	/// A race day. Only the members the other forms and the scripts reach are here so far.
	/// </summary>
	public class RaceForm : MyFormBase
	{
		/// <summary>Set by script 19/1: the form shows the championship ceremony.</summary>
		public bool championshipCelemony_;

		public RaceForm()
			: base(AppData.FORMID_RACE)
		{
		}

		/// <summary>Ends the player's race; retire when it is given up from the race menu.</summary>
		public void Goal(bool retire)
		{
			throw new System.NotImplementedException();
		}
	}
}
