using bririlin.unity.util;
using java.io;
using main;

namespace data
{
	/// <summary>
	/// A circuit: its course map, road type and lap time; bestTime_ is the best lap run on it.
	/// Times are in frames (20 per second), as AppData.GetTimeString takes them.
	/// </summary>
	public class CircuitData : BaseData
	{
		/// <summary>Frame of resCom seb 32.</summary>
		public int icon_;
		/// <summary>AppData.ROAD_ONROAD, ROAD_OFFROAD or ROAD_FROZEN.</summary>
		public int road_;
		/// <summary>Row of mapInfo_ / mapImageSource_.</summary>
		public int course_;
		public string hint_;
		/// <summary>Lap time of a car whose speed, acceleration and curve add up to 300.</summary>
		public int lapTime_;
		/// <summary>Best lap time; -1 = none yet.</summary>
		public int bestTime_;

		public CircuitData(int index, string line)
		{
			// id, name, icon, road, course, hint, lapTime
			string[] c = Columns(line);
			id_ = Int(c, 0);
			name_ = Str(c, 1);
			icon_ = Int(c, 2);
			road_ = Int(c, 3);
			course_ = Int(c, 4);
			hint_ = Str(c, 5);
			lapTime_ = Int(c, 6);
			NewGame();
		}

		/// <summary>
		/// Qualifying lap time of car in race ed: lapTime_ scaled by the car's speed, acceleration
		/// and curve (with parts and drive bonus) against 300 and by its compatibility with the
		/// road, plus extra frames; random adds up to 2%. The plain formula does not weigh ed.
		/// </summary>
		public int GetPreliminary(EntryData ed, int extra, game.Car car, bool random)
		{
			int power = car.GetStatus(0, true, true) + car.GetStatus(1, true, true) + car.GetStatus(2, true, true);
			power = AppData.ClampMin(power * car.GetStatus(11 + road_) / 100, 1);
			int time = lapTime_ * 300 / power + extra;
			if (random)
			{
				time += AppData.Random(time / 50 + 1);
			}
			return time;
		}

		public override void NewGame()
		{
			base.NewGame();
			bestTime_ = -1;
		}

		public override void Serialize(OutputStream stream)
		{
			base.Serialize(stream);
			StreamUtil.WriteInt(stream, bestTime_);
		}

		public override void Deserialize(InputStream stream)
		{
			base.Deserialize(stream);
			bestTime_ = StreamUtil.ReadInt(stream);
		}
	}
}
