/*
 * Runs the game's event scripts and supports them with save, sound, coordinate and upload helpers.
 * ExecuteScript takes an int command array, substitutes marked arguments from an integer table,
 * then dispatches on the first value. Depending on the command it changes money, research, flag
 * bits or data states, or builds forms and pushes them onto the current form through the
 * FormManager. CheckTermScript tests the conditions that gate scripts against save_ fields and the
 * data arrays. GetDelayId and GetDelayScript map a script array to a numeric id banded by
 * thousands and back again. SendSaveData runs a blocking key loop that uploads an info text and
 * the save bytes in chunks.
 */
using System;
using System.Threading;
using bririlin.common.cfg;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using java.io;
using java.lang;
using java.util;
using form;
using data;
using bririlin.unity.form;
using java.text;
using bririlin.unity.util.task;
using java.security;
namespace main
{
	//*******************************************************
	//    ゲームのグローバルなデータを扱うクラス
	//*******************************************************
	public partial class AppData
	{
		/// <summary>
		/// scr[0] is the command and the later values are its arguments. The work is done on a
		/// copy, so the caller's array is left unchanged. Returns the form the command created, or
		/// null when scr is null or empty or the command makes no form; some commands push forms
		/// without returning them.
		/// </summary>
		public SubForm ExecuteScript(int[] scr, bool popup, string args, int[] argi, int[][] script)
		{
			if (scr == null || scr.Length == 0) return null;
			SubForm form = null;
			int cmd = scr[0];
			int[] argv = new int[scr.Length];
			JSystem.Arraycopy(scr, 0, argv, 0, argv.Length);
			for (int i = 1; i < argv.Length; i++)
			{
				if (argv [i] < (int.MinValue + 100))
				{
					// An argument below int.MinValue + 100 is a reference, and its distance from
					// int.MinValue indexes argi. So int.MinValue + 5 gives argID 5 and is replaced
					// by argi[5].
					int argID = argv [i] - int.MinValue;
					// Only debug builds report a null argi or an out-of-range reference in a
					// dialog, and this happens before the lookup.
					if (Config.DEBUG)
					{
						if (argi == null)
						{
							Dialog d = new Dialog(0, "ｴﾗｰ");
							d.SetText("スクリプトの実行に失敗しました。整数引数への参照が null です。" );
							d.Show();
						}
						else if (argi.Length <= argID)
						{
							Dialog d = new Dialog(0, "ｴﾗｰ");
							d.SetText("スクリプトの実行に失敗しました。整数引数への参照番号が範囲外です。" + argID + "/" + argi.Length );
							d.Show();
						}
					}
					argv [i] = argi [argID];
				}
			}
			scr = argv;
			
			switch (cmd)
			{
			// Argument 1 is a signed money amount: a negative value subtracts its magnitude and
			// zero or more adds. Argument 2, if present, is the rate passed to AddReport, with 5
			// as the default. The report's first value is 1 for a loss and 0 for a gain, so {0,
			// -300} reports (1, 5, 300) and calls SubMoney(300).
			case 0:
			{
				int rate = 5;
				if (2 < scr.Length) rate = scr [2];
				if (scr [1] < 0)
				{
					AddReport(1, rate, - scr [1]);
				}
				else
				{
					AddReport(0, rate, scr [1]);
				}
                if (scr[1] < 0)
                {
                    SubMoney(-scr[1]);
                }
                else
                {
                    AddMoney(scr[1]);
                }
				break;
			}
			
			case 1:// SetEventData
				form = ExecEvent(scr [1], args, argi);
				break;
			
			// Arguments from index 2 on are indexes into EventData.stringTable_.
			// StringUtil.Replace fills each entry from the incoming args, and the filled entries,
			// joined by tabs, become the new args. With {2, t, 4, 9}, args becomes entry 4 and
			// entry 9, each filled, with one tab between them.
			case 2: // TalkForm
				if (scr.Length > 2)
				{
					string newargs = string.Empty;
					for (int i = 2; i < scr.Length; i++)
					{
						if (i != 2) newargs += "\t";
						
						string format = EventData.stringTable_ [scr [i]];
						newargs += StringUtil.Replace(format, args);
					}
					args = newargs;
				}
				form = SubForm.MakeTalkForm(scr [1], args);
				Push(form);
				break;
			
			// The notice dialog is pushed first, ahead of the news form built from argument 1.
			case 3: // NewsForm
				Push(SubForm.MakeDialog(MyFormBase.LT(NEWS_NAME) + MyFormBase.LT("最新号\nが発行されました")));
				form = SubForm.MakeNews(scr [1], args);
				Push(form);
				break;
			
			// Builds args the same way as the talk case, then shows the eventMsgs_ entry chosen by
			// argument 1.
			case 4: // EventMessageForm
				if (scr.Length > 2)
				{
					string newargs = string.Empty;
					for (int i = 2; i < scr.Length; i++)
					{
						if (i != 2) newargs += "\t";
						
						string format = EventData.stringTable_ [scr [i]];
						newargs += StringUtil.Replace(format, args);
					}
					args = newargs;
				}
				form = SubForm.MakeEvent(eventMsgs_ [scr [1]], args);
				Push(form);
				break;
			// waitArg_ is set to 1 only when argument 2 is present and equals 1; otherwise it
			// keeps the value MakeWait gave it.
			case 6: // WaitForm
				form = SubForm.MakeWait(scr [1]);
				if (2 < scr.Length)
				{
					if (scr [2] == 1) form.waitArg_ = 1;
				}
				Push(form);
				break;
			
			// save_.ints[6] is a bit mask. Argument 1 holds the bits to set, so a mask of 5 with
			// argument 2 becomes 7. Case 8 clears the same bits with BitUtil.Off.
			case 7: // EventMask
				save_.ints [6] |= scr [1];
				break;
			
			case 8: // EventUnmask
				save_.ints [6] = BitUtil.Off(save_.ints [6], scr [1]);
				break;
			
			// The data cases call Find on the indexed entry. Parts, sponsor, car and drive return
			// its form, while item, entry and training discard the result.
			case 9: // PartsData
				form = partsData_ [scr [1]].Find();
				break;
			
			case 10: // SponsorData
				form = sponsorData_ [scr [1]].Find();
				break;
			
			case 11: // ItemData
				itemData_ [scr [1]].Find();
				break;
			
			case 12: // CarData
				form = carData_ [scr [1]].Find();
				break;
			
			case 13: // DriveData
				form = driveData_ [scr [1]].Find();
				break;
			
			// Signed like the money case: a negative amount calls SubResearch with its magnitude.
			case 14: // add/sub research
				if (scr [1] < 0)
				{
					SubResearch(- scr [1]);
				}
				else
				{
					AddResearch(scr [1]);
				}
				break;
			
			// Find runs when argument 2 is absent or equals 1. Any other value of argument 2 is
			// passed to ChangeState as the entry's new state.
			case 15: // EntryData
				if (2 < scr.Length)
				{
					if (scr [2] == 1)
					{
						entryData_ [scr [1]].Find();
					}
                    else
                    {
                        entryData_[scr[1]].ChangeState(scr[2]);
                    }
				}
				else
				{
					entryData_ [scr [1]].Find();
				}
				
				break;
			
			case 16: // TrainingData
				trainingData_ [scr [1]].Find();
				break;
			
			// Builds sponsor offers. The preferred sponsor is found from this script's delay id
			// modulo 1000, so a sponsor finds script with id 9007 selects index 7. Candidates are
			// sponsors that pass Check(4) and have state_ 0.
			case 17: // SponsorData
			{
				int delayId = GetDelayId(script) % 1000;
				SponsorData hopeSponsor = sponsorData_ [delayId];
				Vector sponsers = new Vector();
				for (int i = 0; i < sponsorData_.Length; i++)
				{
					SponsorData sponsor = sponsorData_ [i];
					if (!sponsor.Check(4)) continue;
					if (sponsor.state_ != 0) continue;
					sponsers.AddElement(new JInteger(i));
				}
				
				// ソートする
				for (int i = 0; i < sponsers.Size() - 1; i++)
				{
					// Bubble sort by hope_, ascending. Only a strictly greater value swaps, so
					// equal hope_ values keep their index order.
					for (int k = sponsers.Size() - 1; k > i; k--)
					{
						JInteger a = (JInteger)sponsers.ElementAt(k - 1);
						JInteger b = (JInteger)sponsers.ElementAt(k);
						if (sponsorData_ [a.IntValue()].hope_ > sponsorData_ [b.IntValue()].hope_)
						{
							sponsers.SetElementAt(b, k - 1);
							sponsers.SetElementAt(a, k);
						}
					}
				}
				// The two candidates with the lowest hope_ are taken first. Then up to two more of
				// the rest are added if their business_ matches the preferred sponsor's. With
				// ranked candidates A to E where only D and E share the business, the offers are
				// A, B, D, E.
				Vector offers = new Vector();
				for (int i = 0; i < 2; i++)
				{
					if (sponsers.Size() <= 0) continue;
					offers.AddElement(sponsers.FirstElement());
					sponsers.RemoveElementAt(0);
				}
				int n = 0;
				for (int i = 0; i < sponsers.Size() && n < 2; i++)
				{
					SponsorData sponsor = sponsorData_ [((JInteger)sponsers.ElementAt(i)).IntValue()];
					if (sponsor.business_ == hopeSponsor.business_)
					{
						offers.AddElement(sponsers.ElementAt(i));
						n++;
					}
				}
				
				// With no offers nothing is pushed and null is returned. Otherwise the type 75
				// form carrying the offer indexes is pushed, followed by a talk form built as in
				// case 2.
				if (offers.Size() <= 0) break;
				form = new SubForm(75);
				form.list1_ = IntegerVectorToIntAry(offers);
				Push(form);
				if (2 < scr.Length)
				{
					string newargs = string.Empty;
					for (int i = 2; i < scr.Length; i++)
					{
						if (i != 2) newargs += "\t";
						
						string format = EventData.stringTable_ [scr [i]];
						newargs += StringUtil.Replace(format, args);
					}
					args = newargs;
				}
				form = SubForm.MakeTalkForm(scr [1], args);
				Push(form);
				break;
			}
			
			// Sets state 1, which is the value CheckTermScript condition 7 tests.
			case 18: // CharacterData
				characters_ [scr [1]].ChangeState(1);
				break;
			
			// Argument 1 selects the action. 1 switches to the race form with
			// championshipCelemony_ set, and 2 switches to the room form. 3 pushes a yes/no
			// promotion dialog naming the entry after save_.ints[37]. 4 enters extension mode.
			case 19:
				if (scr [1] == 1)
				{
					FormManager formMgr = FormManager.GetInstance();
					frmRace_.championshipCelemony_ = true;
					formMgr.ChangeCurrentForm(frmRace_, false);
				}
				if (scr [1] == 2)
				{
					FormManager formMgr = FormManager.GetInstance();
					formMgr.ChangeCurrentForm(frmRoom_, false);
				}
				if (scr [1] == 3)
				{
					frmRoom_.promotion_ = SubForm.MakeDialog(MyFormBase.LT("<0>へ昇格しますか？", entryData_ [save_.ints [37] + 1].name_), "はい\tいいえ");
					frmRoom_.promotion_.wait_ = 3;
					Push(frmRoom_.promotion_);
				}
				if (scr[1] == 4)
                {
                    frmRoom_.ExtensionMode();
				}
				break;
			}
		return form;
	}
	
	//-----------------------------------------------
	// タイムスクリプト実行前チェック
	//-----------------------------------------------
	public bool CheckTermScript(int[][] terms)
	{
		// All conditions must pass, and the check stops at the first failure. An empty array
		// returns true.
		bool result = true;
		for (int i = 0; i < terms.Length; i++)
		{
			result = CheckTermScript(terms [i]);
			if (!result) break;
		}
		return result;
	}


	public bool CheckTermScript(int[] terms)
	{
		// term[0] set to 1 inverts the result and term[1] picks the condition. Parameters follow
		// from index 2. A condition either sets bool_ directly or loads a value l, which the
		// optional range after the consumed parameters then checks.
		long l = 0;
		l = 0;
		int[] term = terms;
		int termID = term [1];
		int index = 2;
		bool bool_ = true;
		switch (termID)
		{
		// Condition 0 always fails unless it is inverted.
		case 0:
			bool_ = false;
			break;
		
		case 1:// always
			l = save_.lngs [0];
			break;
		
		case 2:// preshow
			bool_ = CheckAlreadyEvent(term [index++]);
			break;
		
		// Day, week and month are stored from zero, so adding 1 compares them from 1.
		case 3:// day
			l = save_.ints [0] + 1;
			break;
		
		case 4:// week
			l = save_.ints [1] + 1;
			break;
		
		case 5:// month
			l = save_.ints [2] + 1;
			break;
		
		case 6:// hour
			// save_.ints[3] counts in TIME_HOUR units, so the quotient is the hour from zero, and
			// adding 1 makes it one-based.
			l = save_.ints [3] / (TIME_HOUR) + 1;
			break;
		
		case 7: // ConditionState
			int character_id = term [index++];
			bool_ = characters_ [character_id].state_ == 1;
			break;
		
		case 8:
			l = save_.ints [22];
			break;
		
		case 9:// MatchState
			// Passes for any state_ other than 0.
			bool_ = ! (entryData_ [term [index++]].state_ == 0);
			break;
		
		case 10: // チューニング総計
			// A parameter below 1000 sums the tune counts of every part and every car slot. 1000
			// to 1999 counts only part param % 1000, and 2000 and up counts only car param % 1000.
			// The first branch does not advance index, so the same value also becomes the range's
			// lower bound.
			if (term [index] < 1000)
			{
				for (int pi = 0; pi < partsData_.Length; pi++)
				{
					l += partsData_ [pi].tuneCount_;
				}
				for (int ci = 0; ci < carData_.Length; ci++)
				{
					for (int i = 0; i < carData_ [ci].tuneCount_.Length; i++)
					{
						l += carData_ [ci].tuneCount_ [i];
					}
				}
			}
			else if (term [index] < 2000)
			{
				l += partsData_ [term [index++] % 1000].tuneCount_;
			}
			else
			{
				CarData cData = carData_ [term [index++] % 1000];
				for (int i = 0; i < cData.tuneCount_.Length; i++)
				{
				l += cData.tuneCount_ [i];
				}
			}
			break;
		
		case 11: // チューニング増率
			// Gives a percentage with integer division. Counts of 30 against a total max of 120
			// give 25, and a total max of 0 or less gives 100.
			if (term [index] < 1000)
			{
				int totalMax = 0;
				for (int pi = 0; pi < partsData_.Length; pi++)
				{
				totalMax += partsData_ [pi].tuneMax_;
				l += partsData_ [pi].tuneCount_;
				}
				for (int ci = 0; ci < carData_.Length; ci++)
					for (int i = 0; i < carData_ [ci].tuneCount_.Length; i++)
					{
					// A car's tuneMax_ is added once per tune slot, so three slots with tuneMax_
					// 10 contribute 30.
					totalMax += carData_ [ci].tuneMax_;
					l += carData_ [ci].tuneCount_ [i];
					}

                if (totalMax <= 0) l = 100;
				else l = l * 100 / totalMax;
			}
			else if (term [index] < 2000)
			{
				PartsData pd = partsData_ [term [index++] % 1000];
				if (pd.tuneMax_ <= 0) l += 100;
				else l += (pd.tuneCount_ * 100) / pd.tuneMax_;
			}
			else
			{
				CarData cData = carData_ [term [index++] % 1000];
				int totalMax = 0;
				for (int i = 0; i < cData.tuneCount_.Length; i++)
				{
					totalMax += cData.tuneMax_;
					l += cData.tuneCount_ [i];
				}
                if (totalMax <= 0) l = 100;
				else l = l * 100 / totalMax;
			}
			break;
		
		case 12: // PartsData
			bool_ = partsData_ [term [index++]].state_ == 2;
			break;
		
		case 13: // CarData
			bool_ = carData_ [term [index++]].state_ == 1;
			break;
		
		case 14: // EntryData.highRank_
			// A highRank_ of -1 fails. With a parameter n, the condition passes when highRank_ <=
			// n - 1, so n = 3 accepts 0, 1 and 2; with no parameter it needs 0. The parameter is
			// consumed, so no range follows.
			int highRank = entryData_ [term [index++]].highRank_;
			if (highRank != -1)
			{
				if (index < term.Length)
				{
					bool_ = highRank <= term [index++] - 1;
				}
				else
				{
					bool_ = highRank == 0;
				}
			}
			else
			{
				bool_ = false;
			}
			break;
		
		case 15: // EventNews 現在はカウント番号のみ
			// Leaves bool_ true and l at 0, so only a range that excludes 0 can fail it.
			break;
		}
		
		// term[index] is the inclusive minimum and term[index + 1], if present, the inclusive
		// maximum. For example {0, 3, 10, 20} passes from day 10 through 20, and {0, 3, 10} from
		// day 10 on.
		if (bool_ && index < term.Length)
		{
			bool_ = term [index] <= l && (term.Length <= index + 1 || ! (l > term [index + 1]));
		}
		if (terms [0] == 1) // not consists
			bool_ = ! bool_;
		if (! bool_)
		{
			return false;
		}
		
		return true;
	}
	//-----------------------------------------------
	//                ディレイId取得
	//-----------------------------------------------
	public int GetDelayId(int[][] script)
	{
		// Finds the owner of this exact array by reference and returns its band base plus the
		// index. The bands are: events 0; character exec, employ and layoff 1000, 2000, 3000;
		// entry finds, champ true and champ false 4000 to 6000; items 7000; training 8000; sponsor
		// finds, bonus true and bonus false 9000 to 11000. The first match in this order wins, and
		// the layoff script of character 12 gives 3012.
		for (int i = 0; i < eventData_.Length; i++)
		{
			if (eventData_ [i] != null && script == eventData_ [i].execsScript_)
			{
				return 0 + i;
			}
		}
		for (int i = 0; i < characters_.Length; i++)
		{
			if (characters_ [i] != null && script == characters_ [i].execsScript_)
			{
				return 1000 + i;
			}
			if (characters_ [i] != null && script == characters_ [i].employScript_)
			{
				return 2000 + i;
			}
			if (characters_ [i] != null && script == characters_ [i].layoffScript_)
			{
				return 3000 + i;
			}
		}
		for (int i = 0; i < entryData_.Length; i++)
		{
			if (entryData_ [i] != null && script == entryData_ [i].findsScript_)
			{
				return 4000 + i;
			}
			if (entryData_ [i] != null && script == entryData_ [i].champScriptTrue_)
			{
				return 5000 + i;
			}
			if (entryData_ [i] != null && script == entryData_ [i].champScriptFalse_)
			{
				return 6000 + i;
			}
		}
		for (int i = 0; i < itemData_.Length; i++)
		{
			if (itemData_ [i] != null && script == itemData_ [i].execsScript_)
			{
				return 7000 + i;
			}
		}
		for (int i = 0; i < trainingData_.Length; i++)
		{
			if (trainingData_ [i] != null && script == trainingData_ [i].execsScript_)
			{
				return 8000 + i;
			}
		}
		for (int i = 0; i < sponsorData_.Length; i++)
		{
			if (sponsorData_ [i] != null && script == sponsorData_ [i].findsScript_)
			{
				return 9000 + i;
			}
			if (sponsorData_ [i] != null && script == sponsorData_ [i].bonusScriptTrue_)
			{
				return 10000 + i;
			}
			if (sponsorData_ [i] != null && script == sponsorData_ [i].bonusScriptFalse_)
			{
				return 11000 + i;
			}
		}
		if (Config.PRINT) Log.Info("getDelayId:-1");
		return - 1;
	}
	//-----------------------------------------------
	//                ディレイId取得
	//-----------------------------------------------
	public int[][] GetDelayScript(int delayId)
	{
		// Reverses GetDelayId: the band picks the array and field, and delayId % 1000 picks the
		// index, so 3012 returns characters_[12].layoffScript_. Ids of 12000 or more return null.
		int index = delayId % 1000;
		if (delayId < 1000)
		{
			return eventData_ [index].execsScript_;
		}
		if (delayId < 2000)
		{
			return characters_ [index].execsScript_;
		}
		if (delayId < 3000)
		{
			return characters_ [index].employScript_;
		}
		if (delayId < 4000)
		{
			return characters_ [index].layoffScript_;
		}
		if (delayId < 5000)
		{
			return entryData_ [index].findsScript_;
		}
		if (delayId < 6000)
		{
			return entryData_ [index].champScriptTrue_;
		}
		if (delayId < 7000)
		{
			return entryData_ [index].champScriptFalse_;
		}
		if (delayId < 8000)
		{
			return itemData_ [index].execsScript_;
		}
		if (delayId < 9000)
		{
			return trainingData_ [index].execsScript_;
		}
		if (delayId < 10000)
		{
			return sponsorData_ [index].findsScript_;
		}
		if (delayId < 11000)
		{
			return sponsorData_ [index].bonusScriptTrue_;
		}
		if (delayId < 12000)
		{
			return sponsorData_ [index].bonusScriptFalse_;
		}
		return null;
	}


	//-----------------------------------------------
	//                   Pushフォーム
	//-----------------------------------------------
	public bool Push(FormBase form)
	{
		// The new form is pushed on top of whichever form is current.
		FormManager mgr = FormManager.GetInstance();
		return mgr.Push(mgr.GetCurrentForm(), form);
	}
	
	//-----------------------------------------------
	//                    Effect
	//-----------------------------------------------
	public void AddEffectSurplus(int map, int deckNo, int xi, int yi, int x, int y, int value)
	{
		// Layout is { 0, map, deckNo, xi, yi, x, y, 0, value }. UpdateEffect advances slot 0 as
		// the frame counter.
		effect_.AddElement(new int [] { 0, map, deckNo, xi, yi, x, y, 0, value });
	}
	
	public void DrawEffect(Graphics g, int camX, int camY)
	{
		for (int i = 0; i < effect_.Size(); i++)
		{
			int[] data = (int[])effect_.ElementAt(i);
		}
	}
	
	public void UpdateEffect()
	{
		// The loop iterates backwards so removing an element does not skip the next one. An effect
		// stays alive while its frame counter, slot 0, is 20 or less.
		for (int i = effect_.Size() - 1; 0 <= i; i--)
		{
			int[] data = (int[])effect_.ElementAt(i);
			data [0]++;
			if (data [0] > 20)
			{
				effect_.RemoveElementAt(i);
			}
		}
	}
	
	public void SerializeHumans(OutputStream os, Vector humans)
	{
		// A null vector is written as count -1, so DeserializeHumans can restore null rather than
		// an empty vector.
		if (humans == null)
		{
			StreamUtil.WriteInt(os, - 1);
			return;
		}
		StreamUtil.WriteInt(os, humans.Size());
		for (int i = 0; i < humans.Size(); i++)
		{
			Human h = (Human)humans.ElementAt(i);
			h.Serialize(os);
		}
	}
	
	public Vector DeserializeHumans(InputStream _is)
	{
		int size = StreamUtil.ReadInt(_is);
		if (size == - 1) return null;
		// Every Human is created before any is read. Each then reads its own fields in the order
		// Serialize wrote them.
		Vector humans = new Vector();
		for (int i = 0; i < size; i++)
		{
			Human h = new Human();
			humans.AddElement(h);
		}
		for (int i = 0; i < humans.Size(); i++)
		{
			Human h = (Human)humans.ElementAt(i);
			h.Deserialize(_is);
		}
		return humans;
	}
	
	public void SerializeScripts(OutputStream os, Vector scripts)
	{
		// The layout is the script count, then for each script its length and its values, all as
		// ints. There is no -1 marker here, so scripts must not be null.
		StreamUtil.WriteInt(os, scripts.Size());
		for (int i = 0; i < scripts.Size(); i++)
		{
			int[] script = (int[])scripts.ElementAt(i);
			StreamUtil.WriteInt(os, script.Length);
			for (int k = 0; k < script.Length; k++)
			{
				StreamUtil.WriteInt(os, script [k]);
			}
		}
	}
	
	public Vector DeserializeScripts(InputStream _is)
	{
		Vector scripts = new Vector();
		int size = StreamUtil.ReadInt(_is);
		for (int i = 0; i < size; i++)
		{
			int[] script = new int[StreamUtil.ReadInt(_is)];
			for (int k = 0; k < script.Length; k++)
			{
				script [k] = StreamUtil.ReadInt(_is);
			}
			scripts.AddElement(script);
		}
		return scripts;
	}
	
	public int GetSeason(int month)
	{
		// Takes a zero-based month. After the increment, 3 to 5 give 0, 6 to 8 give 1, 9 to 11
		// give 2, and 12, 1 and 2 give 3; month 11 becomes 12 and returns 3.
		month++;
		if (3 <= month && month <= 5)
		{
			return 0;
		}
		else if (6 <= month && month <= 8)
		{
			return 1;
		}
		else if (9 <= month && month <= 11)
		{
			return 2;
		}
		return 3;
	}
	
	public int[] IntegerVectorToIntAry(Vector ary)
	{
		// Every element must be a JInteger.
		int[] list = new int[ary.Size()];
		for (int i = 0; i < list.Length; i++)
		{
			list [i] = ((JInteger)ary.ElementAt(i)).IntValue();
		}
		return list;
	}
	
	public void PlayBgm(int bgm)
	{
		// -1 stops every BGM track whose state is 2. A requested track already in state 2 is left
		// alone, so it does not restart. Otherwise the playing BGM tracks are stopped before the
		// new one starts, so only one BGM plays.
		if (bgm == - 1)
		{
			for (int i = 0; i < BGM.Length; i++)
			{
				if (resSound_.sound [BGM [i]].GetState() == 2)
				{
					resSound_.sound [BGM [i]].Stop();
				}
			}
			return;
		}
		if (resSound_.sound [bgm].GetState() == 2)
		{
			return;
		}
		for (int i = 0; i < BGM.Length; i++)
		{
			if (resSound_.sound [BGM [i]].GetState() == 2)
			{
				resSound_.sound [BGM [i]].Stop();
			}
		}
		SoundPlayer sPlayer = SoundPlayer.GetInstance();
		sPlayer.Play(resSound_.sound [bgm]);
	}
	
	public void PlaySe(int se)
	{
		// -1 stops every SE in state 2. Unlike BGM, playing an SE does not stop the others.
		if (se == - 1)
		{
			for (int i = 0; i < SE.Length; i++)
			{
				if (resSound_.sound [SE [i]].GetState() == 2)
				{
					resSound_.sound [SE [i]].Stop();
				}
			}
			return;
		}
		SoundPlayer sPlayer = SoundPlayer.GetInstance();
		sPlayer.Play(resSound_.sound [se]);
	}

    public void PlayJingle( int jingle )
    {
        // Registers the sound with Main.SetJingle, then plays it through PlaySe, so jingle must be
        // a valid resSound_ index.
        Main.SetJingle(resSound_.sound[jingle], 20);
        PlaySe(jingle);
    }

	public string GetHttpErrorText()
	{
		// The fixed message is used only when Http reports no error text.
		string errText = "通信を許可し電波状況\nを確認して下さい";
		if (Http.GetErrorText() != null)
		{
			errText = Http.GetErrorText();
		}
		return errText;
	}
	
	public int GetIsometricX(int xi, int yi)
	{
		// Tiles become screen offsets on a 2:1 diamond grid with a 30 px horizontal and 15 px
		// vertical step. Tile (2, 1) maps to x = 30 and, through GetIsometricY, y = 45.
		return xi * 30 - yi * 30;
	}
	
	public int GetIsometricY(int xi, int yi, int stepY)
	{
		return yi * stepY + xi * stepY;
	}
	
	public int GetIsometricX(int xi, int yi, int stepX)
	{
		return xi * stepX - yi * stepX;
	}
	
	public int GetIsometricY(int xi, int yi)
	{
		return yi * 15 + xi * 15;
	}
	
	public int[] GetIsometric(int xi, int yi)
	{
		// Returns the shared getIsometricView_tmp array, which each call overwrites. Callers that
		// keep a result must copy it.
		getIsometricView_tmp [0] = GetIsometricX(xi, yi);
		getIsometricView_tmp [1] = GetIsometricY(xi, yi);
		return getIsometricView_tmp;
	}
	
	public int[] GetCellCenter(int xi, int yi, int ofsx, int ofsy)
	{
		// Adds half a cell (30, 15) to reach the center. ofsx and ofsy shift within the cell at
		// the same 2:1 ratio, so (0, 0, 1, 0) gives (32, 16). The returned array is shared in the
		// same way.
		getCellCenter_tmp [0] = GetIsometricX(xi, yi) + 30 + (ofsx - ofsy) * 2;
		getCellCenter_tmp [1] = GetIsometricY(xi, yi) + 15 + (ofsx + ofsy) * 1;
		return getCellCenter_tmp;
	}
	
	public int[] GetCellCenter(int xi, int yi)
	{
		return GetCellCenter(xi, yi, 0, 0);
	}
	
	public int TransormTopViewX(int isoX, int isoY)
	{
		// Converts screen coordinates to top view, and the TransormIsometricView methods convert
		// back. Integer division can lose detail: top (4, 2) goes to screen (0, 2) and back to (4,
		// 2), but (3, 0) comes back as (1, 0).
		return isoX + isoY * 2;
	}
	
	public int TransormTopViewY(int isoX, int isoY)
	{
		return isoY - isoX / 2;
	}
	
	public int[] TransormTopView(int isoX, int isoY)
	{
		transormTopView_tmp [0] = TransormTopViewX(isoX, isoY);
		transormTopView_tmp [1] = TransormTopViewY(isoX, isoY);
		return transormTopView_tmp;
	}
	
	public int TransormIsometricViewX(int topX, int topY)
	{
		return - topY + topX / 2;
	}
	
	public int TransormIsometricViewY(int topX, int topY)
	{
		return (topY + topX / 2) / 2;
	}
	
	public int[] TransormIsometricView(int topX, int topY)
	{
		transormIsometricView_tmp [0] = TransormIsometricViewX(topX, topY);
		transormIsometricView_tmp [1] = TransormIsometricViewY(topX, topY);
		return transormIsometricView_tmp;
	}
	
	public long IntsToLong(int hi, int lo)
	{
		// hi fills the upper 32 bits and lo the lower 32, taken unsigned.
		return ((long)hi << 32) | (lo & 0xFFFFFFFFL);
	}
	
	public long GetHighScore()
	{
		// sysSave_.lngs slots 0 to 3 hold the four scores these accessors read and write: plain,
		// net, money and money net.
		return sysSave_.lngs [0];
	}
	
	public void SetHighScore(long score)
	{
		sysSave_.lngs [0] = score;
	}
	
	public long GetNetHighScore()
	{
		return sysSave_.lngs [1];
	}
	
	public void SetNetHighScore(long score)
	{
		sysSave_.lngs [1] = score;
	}
	
	public long GetMoneyHighScore()
	{
		return sysSave_.lngs [2];
	}
	
	public void SetMoneyHighScore(long score)
	{
		sysSave_.lngs [2] = score;
	}
	
	public long GettMoneyNetHighScore()
	{
		return sysSave_.lngs [3];
	}
	
	public void SettMoneyNetHighScore(long score)
	{
		sysSave_.lngs [3] = score;
	}
	
	public void SendSaveData(string text)
	{
		// The overloads all end in the three-argument form. A scratchpad flag of true maps to type
		// 1 and false to type 0.
		SendSaveData(text, false);
	}
	
	public void SendSaveData(string text, bool scratchpad)
	{
		SendSaveData(text, scratchpad, null);
	}
	
	public void SendSaveData(string text, bool scratchpad, Exception th)
	{
		SendSaveData(text, ! scratchpad ? 0 : 1, th);
	}
	
	public void SendSaveData(string text, int type)
	{
		SendSaveData(text, type, null);
	}
	
	public void SendSaveData(string text, int type, Exception th)
	{
		// Device and version header lines are prepended to the report text.
		text = "dev=" + platform_ + "\nver" + 220 + "\n" + text;
		Canvas canvas = Canvas.GetInstance();
		// The send screen has no soft keys; the form's come back when it ends.
		string[] labels = { canvas.softLabels_[0], canvas.softLabels_[1] };
		canvas.SetSoftLabel(0, string.Empty);
		canvas.SetSoftLabel(1, string.Empty);
		// Builds a timestamp as year.MM.dd_HH.mm.ss, padding each field below 10 with a leading
		// zero, so minute 5 becomes "05". It is sent with every chunk.
		JCalendar c = JCalendar.GetInstance();
		c.SetTime(new JDate(JSystem.CurrentTimeMillis()));
		String nowTime = string.Empty + c.Get(Calendar.YEAR);
		String tstr = string.Empty + (c.Get(Calendar.MONTH) + 1);
		if (StringEx.Length(tstr) == 1) tstr = "0" + tstr;
		nowTime += "." + tstr;
		tstr = string.Empty + c.Get(Calendar.DATE);
		if (StringEx.Length(tstr) == 1) tstr = "0" + tstr;
		nowTime += "." + tstr;
		tstr = string.Empty + c.Get(Calendar.HOUR_OF_DAY);
		if (StringEx.Length(tstr) == 1) tstr = "0" + tstr;
		nowTime += "_" + tstr + ".";
		tstr = string.Empty + c.Get(Calendar.MINUTE);
		if (StringEx.Length(tstr) == 1) tstr = "0" + tstr;
		nowTime += tstr + ".";
		tstr = string.Empty + c.Get(Calendar.SECOND);
		if (StringEx.Length(tstr) == 1) tstr = "0" + tstr;
		nowTime += tstr + string.Empty;
		
		// retry keeps a record-store failure from being appended to the text more than once across
		// repeated attempts.
		bool retry = false;
		sendState_ = 0;
		canvas.ClearKeyBuffer();
		string err = null;
		// The error summary is the failed URL's last path segment without its extension, plus the
		// HTTP error code. It is followed by the exception text, trimmed to start at the
		// exception's simple type name, and by the status for connection and UI exceptions.
		if (th != null)
		{
			err = string.Empty;
			if (Http.GetErrorUrl() != null)
			{
				String url = Http.GetErrorUrl();
				int index = url.LastIndexOf('/');
				if (index != - 1)
				{
					url = StringEx.SubstringJ(url, index + 1);
				}
				index = url.LastIndexOf('.');
				if (index != - 1)
				{
					url = StringEx.SubstringJ(url, 0, index);
				}
				err += url + "," + Http.GetErrorCode() + "\n";
			}
			String info = string.Empty + th;
			String str = th.GetType().Name;
			int index2 = str.LastIndexOf('.');
			if (index2 != - 1)
			{
				str = StringEx.SubstringJ(str, index2 + 1);
			}
			index2 = info.IndexOf(str);
			if (index2 != - 1)
			{
				info = StringEx.SubstringJ(info, index2);
			}
			if (th is ConnectionException)
			{
				info += "," + ((ConnectionException)th).GetStatus();
			}
			if (th is UIException)
			{
				info += "," + ((UIException)th).GetStatus();
			}
			err += info;
		}
		// Waiting for OK to be released keeps the press that opened this screen from confirming
		// the send at once.
		if (Config.APPLI_TYPE == 0)
		{
			Draw(err);
			while ((canvas.GetKeypadState() & Key.OK) != 0)
			{
				try
				{
					JThread.Sleep(100);
				}
				catch (ThreadAbortException)
				{ }
			}
		}
		// sendState_ 0 shows the confirm screen, where key 1024 opens text input on err and OK
		// moves to state 1. State 1 gathers the save bytes and uploads them. The loop exits only
		// after a complete upload; a cancel returns to state 0.
		while (true)
		{
			canvas.DecideKeyState();
			try
			{
				if (sendState_ == 0)
				{
					Draw(err, true);
					if (canvas.CheckKeyPulse(1024))
					{
						canvas.ImeOnBlock(err, 0, 0);
					}
					else if (canvas.CheckKeyPulse(Key.OK))
					{
						sendState_ = 1;
					}
				}
				else if (sendState_ == 1)
				{
					Draw(err);
					byte[] save = null;
					// Type 1 reads scratchpad area 0, and type 2 concatenates areas 0 and 1. Type
					// 0 reads record 1 + currentSaveSlot_ and falls back to scratchpad area 0 if
					// that fails.
					if (Config.APPLI_TYPE == 0)
					{
						if (type == 1)
						{
							text += "\nscratchpad";
							save = ScratchPad.ReadByteArray(0, 0, ScratchPad.GetSPSize(0));
						}
						else if (type == 2)
						{
							text += "\nall-scratchpad";
							byte[] sysSave = ScratchPad.ReadByteArray(0, 0, ScratchPad.GetSPSize(0));
							byte[] gameSave = ScratchPad.ReadByteArray(1, 0, ScratchPad.GetSPSize(1));
							save = new byte[sysSave.Length + gameSave.Length];
							JSystem.Arraycopy(sysSave, 0, save, 0, sysSave.Length);
							JSystem.Arraycopy(gameSave, 0, save, sysSave.Length, gameSave.Length);
						}
						else if (type == 0)
						{
							RecordStore recordStore = null;
							try
							{
								recordStore = RecordStore.OpenRecordStore(0);
								save = RecordStore.ReadRecord(0, 1 + currentSaveSlot_);
							}
							catch (Exception e)
							{
								if (! retry)
								{
									text = text + "\nRecordStore[" + e + "]";
								}
								save = ScratchPad.ReadByteArray(0, 0, ScratchPad.GetSPSize(0));
								retry = true;
							}
							finally
							{
								if (recordStore != null) recordStore.CloseRecordStore();
							}
						}
					}
					else if (Config.APPLI_TYPE == 1)
					{
						RecordStore recordStore = null;
						try
						{
							recordStore = RecordStore.OpenRecordStore(0);
							save = RecordStore.ReadRecord(0, 1 + currentSaveSlot_);
						}
						catch (Exception e)
						{
							// As above, the failure is noted in the text once; with no scratchpad
							// here, only the info chunk is sent.
							if (! retry)
							{
								text = text + "\nRecordStore[" + e + "]";
							}
							save = new byte[0];
							retry = true;
						}
						finally
						{
							if (recordStore != null) recordStore.CloseRecordStore();
						}
					}
					string url = Config.URL_SP + "&ver=" + 220;
					// Chunk 0 holds the info text. The save is split into 51200-byte chunks after
					// it, so 120000 bytes give chunks 1 to 3 and an array of 4.
					byte[][] datas = new byte[(save.Length + 51200 - 1) / 51200 + 1][];
					string[] keys = new string[datas.Length];
					string[] seqnos = new string[keys.Length];
					int pos = 0;
					// Chunk i + 1 gets key "save", "save-sys" or "save-all" by type, and seqno i
					// counting from 0. An empty save leaves datas with length 1, so only the info
					// chunk is sent.
					for (int i = 0; i < datas.Length - 1; i++)
					{
						int size = save.Length - pos;
						if (size > 51200)
						{
							size = 51200;
						}
						datas [i + 1] = new byte[size];
						JSystem.Arraycopy(save, pos, datas [i + 1], 0, size);
						keys [i + 1] = "save";
						if (type == 1)
						{
							keys [i + 1] += "-sys";
						}
						else if (type == 2)
						{
							keys [i + 1] += "-all";
						}
						seqnos [i + 1] = JString.ValueOf(i);
						pos += size;
					}
					// In both branches chunk 0 is save_.strs[0] followed by the text; the debug
					// form ends with an extra newline.
					if (Config.DEBUG)
					{
						byte[] backup = StringEx.GetBytes((save_ == null ? string.Empty : save_.strs [0]) + "\n" + text + "\n");
						RecordStore recordStore = null;
						try
						{
							recordStore = RecordStore.OpenRecordStore(0);
							byte[] data = RecordStore.ReadRecord(0, 1 + currentSaveSlot_);
							Property backupSave = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
							backupSave.Load(data);
						}
						catch (Exception)
						{}
						finally
						{
							if (recordStore != null) recordStore.CloseRecordStore();
						}
						datas [0] = backup;
					}
					else
					{
						datas [0] = StringEx.GetBytes((save_ == null ? string.Empty : save_.strs [0]) + "\n" + text);
					}
					keys [0] = "info";
					seqnos [0] = "0";
					
					bool canceled = false;
					// Chunks are posted in order. A failed post asks to retry, and answer 8 stops
					// the upload, waits for OK to be released and returns to state 0.
					for (int i = 0; i < datas.Length && !canceled; i++)
					{
						while (true)
						{
							Draw(err);
							try
							{
								Post(url, keys [i], seqnos [i], nowTime, datas [i]);
								break;
							}
							catch (Exception e)
							{
								if (Config.PRINT) Log.Info(e);
								Dialog d = new Dialog(3, "ｴﾗｰ");
								d.SetText("エラーが発生しました。リトライしますか？");
								if (d.Show() == 8)
								{
									while ((canvas.GetKeypadState() & Key.OK) != 0)
									{
										try
										{
											JThread.Sleep(100);
										}
										catch (ThreadAbortException)
										{ }
									}
									sendState_ = 0;
									canvas.ClearKeyBuffer();
									canceled = true;
									break;
								}
							}
						}
					}
					// After a cancel the loop redraws the confirm screen. After success
					// sysSave_.strs[10] is cleared and saved, and the completion dialog ends the
					// loop.
					if (canceled) continue;
					sysSave_.strs [10] = string.Empty;
					SaveSystem();
					Dialog last = new Dialog(0, "完了");
					last.SetText("送信を完了しました。\nご協力ありがとうございます。\n今後もミライゲームズを宜しくお願い致します。");
					last.Show();
					break;
				}
				JThread.Sleep(100);
			}
			catch (Exception e)
			{
				// Errors elsewhere in the loop also ask to retry. Answer 8 returns to state 0; any
				// other answer keeps the state, so the next pass tries again.
				if (Config.PRINT) Log.Info(e);
				Dialog d = new Dialog(3, "ｴﾗｰ");
				d.SetText("エラーが発生しました。リトライしますか？");
				if (d.Show() == 8)
				{
					while ((canvas.GetKeypadState() & Key.OK) != 0)
					{
						try
						{
							JThread.Sleep(100);
						}
						catch (ThreadAbortException)
						{ }
					}
					sendState_ = 0;
					canvas.ClearKeyBuffer();
				}
			}
		}
		// Restores the soft labels saved when the send screen opened.
		canvas.SetSoftLabel(labels[0], labels[1], null, null);
	}
	private void Draw(string err)
	{
		// Draws without the flag that the confirm screen in state 0 passes as true.
		Draw(err, false);
	}
}
}
