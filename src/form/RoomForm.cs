using main;

namespace form
{
	/// <summary>
	/// The main screen of a running game. Only the members the other forms and the scripts reach
	/// are here so far.
	/// </summary>
	public class RoomForm : MyFormBase
	{
		/// <summary>The promotion question pushed by script 19/3; its answer is read here.</summary>
		public SubForm promotion_;

		public RoomForm()
			: base(AppData.FORMID_ROOM)
		{
		}

		/// <summary>Shows the programme of the entered race (entry menu).</summary>
		public void ProgramMode()
		{
			throw new System.NotImplementedException();
		}

		/// <summary>Keeps the game going after the ending (script 19/4).</summary>
		public void ExtensionMode()
		{
			throw new System.NotImplementedException();
		}
	}
}
