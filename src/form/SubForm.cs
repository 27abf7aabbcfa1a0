using System;


using java.lang;
using java.util;
using bririlin.unity.ui;
using bririlin.unity.util;
using game;
using data;
using main;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		public override bool Init()
		{
			base.Init();
			canvas_.DecideKeyState();
			jingle_ = -1;
			frame_ = 0;
			Vector ary = new Vector();
			SetSoftlabel();
			if (type_ == 2)
			{
				menus_ = null;
				bool entryEnable = true;
				if (!BitUtil.Check(apdat_.save_.ints[6], 1) && apdat_.save_.ints[23] == -1)
				{
					int nums = 0;
					for (int i = 0; i < apdat_.entryData_.Length; i++)
					{
						data.EntryData ed = apdat_.entryData_[i];
						if (ed.state_ == 1 && ed.appearWeeksWait_ == 0 && ed.type_ == 0)
						{
							nums++;
						}
					}
					if (nums == 0)
					{
						entryEnable = false;
					}
				}
				bool itemEnable = false;
				for (int i = 0; i < apdat_.itemData_.Length; i++)
				{
					if (apdat_.itemData_[i].category_ == 1 && apdat_.itemData_[i].state_ == 1)
					{
						itemEnable = true;
						break;
					}
				}
				AddMenu(18, !entryEnable ? 0 : 1);
				AddMenu(19, 1);
				if (BitUtil.Check(apdat_.save_.ints[6], 8))
				{
					AddMenu(11, !itemEnable ? 0 : 1);
					AddMenu(41, 1);
				}
				AddMenu(20, 1);
				AddMenu(12, 1);
				AddMenu(0, 1);
				value1_ = 0;
			}
			else if (type_ == 5)
			{
				menus_ = null;
				AddMenu(2, 1);
				AddMenu(3, 1);
				AddMenu(MENU_RETIRE, 1);
			}
			else if (type_ == 6)
			{
				if (BitUtil.Check(apdat_.save_.ints[6], 2))
				{
					AddMenu(17, 1);
				}
				AddMenu(38, 1);
				AddMenu(31, 1);
				AddMenu(32, 1);
			}
			else if (type_ == 7)
			{
				AddMenu(33, 1);
				AddMenu(23, 1);
			}
			else if (type_ == TYPE_MEMBER_MENU)
			{
				AddMenu(28, 1);
				AddMenu(29, apdat_.groups_.Length > 1 ? 1 : 0);
			}
			else if (type_ == 4)
			{
				AddMenu(1, 1);
				AddMenu(2, 1);
				AddMenu(3, 1);
				AddMenu(4, 1);
				AddMenu(5, 1);
				AddMenu(9, 1);
			}
			else if (type_ == TYPE_TALENT_MENU)
			{
				bool hasMechanic = false;
				bool hasMember = false;
				for (int i = 0; i < apdat_.groups_.Length; i++)
				{
					game.Group group = apdat_.groups_[i];
					if (group.driver_ != -1)
					{
						hasMember = true;
					}
					if (group.mechanic_.Size() > 0)
					{
						hasMechanic = true;
						hasMember = true;
					}
				}
				AddMenu(36, !hasMechanic ? 0 : 1);
				AddMenu(25, 1);
				AddMenu(28, !hasMember ? 0 : 1);
			}
			else if (type_ == TYPE_ENTRY_MENU)
			{
				int gpNum = 0;
				int raceNum = 0;
				for (int i = 0; i < apdat_.entryData_.Length; i++)
				{
					data.EntryData ed = apdat_.entryData_[i];
					if (ed.state_ == 1 && ed.appearWeeksWait_ == 0)
					{
						if (ed.type_ == 1)
						{
							gpNum++;
						}
						else
						{
							raceNum++;
						}
					}
				}
				if (apdat_.save_.ints[24] == -1 && BitUtil.Check(apdat_.save_.ints[6], 1))
				{
					AddMenu(39, gpNum <= 0 ? 0 : 1);
				}
				if (apdat_.save_.ints[23] == -1)
				{
					AddMenu(40, raceNum <= 0 ? 0 : 1);
				}
				if (apdat_.save_.ints[24] != -1 || apdat_.save_.ints[23] != -1)
				{
					AddMenu(15, 1);
				}
				if (apdat_.save_.ints[24] != -1)
				{
					AddMenu(16, 1);
				}
			}
			else if (type_ == TYPE_TAKECARS)
			{
				for (int i = 0; i < list1_.Length; i++)
				{
					game.Human human = new game.Human(1, 1000 + list1_[i]);
					human.color_ = arg1_;
					apdat_.updateResourceHumans_.AddElement(human);
				}
				apdat_.UpdateResource(apdat_.updateResourceHumans_);
			}
			else if (type_ == 35)
			{
				ary = new Vector();
				for (int i = 0; i < apdat_.partsData_.Length; i++)
				{
					if (apdat_.partsData_[i].state_ == 2)
					{
						ary.AddElement(new java.lang.JInteger(i));
					}
				}
				int[] ids = apdat_.IntegerVectorToIntAry(ary);
				for (int i = 0; i < ids.Length - 1; i++)
				{
					for (int j = ids.Length - 1; j > i; j--)
					{
						int prev = apdat_.partsData_[ids[j - 1]].type_ * 1000 - apdat_.partsData_[ids[j - 1]].rank_;
						int cur = apdat_.partsData_[ids[j]].type_ * 1000 - apdat_.partsData_[ids[j]].rank_;
						if (prev > cur)
						{
							int tmp = ids[j];
							ids[j] = ids[j - 1];
							ids[j - 1] = tmp;
						}
					}
				}
				Vector partsLists = new Vector();
				Vector partsTypes = new Vector();
				for (int t = 0; t < apdat_.partsTypeData_.Length; t++)
				{
					ary = new Vector();
					for (int i = 0; i < ids.Length; i++)
					{
						data.PartsData pd = apdat_.partsData_[ids[i]];
						if (pd.type_ == t)
						{
							ary.AddElement(new java.lang.JInteger(ids[i]));
						}
					}
					if (ary.Size() > 0)
					{
						partsTypes.AddElement(new java.lang.JInteger(t));
						partsLists.AddElement(apdat_.IntegerVectorToIntAry(ary));
					}
				}
				qlist1_ = new int[partsLists.Size() + 1][];
				list1_ = new int[partsLists.Size() + 1];
				list1_[0] = -1;
				for (int i = 0; i < partsLists.Size(); i++)
				{
					list1_[i + 1] = ((java.lang.JInteger)partsTypes.ElementAt(i)).IntValue();
					qlist1_[i + 1] = (int[])partsLists.ElementAt(i);
				}
				ary = new Vector();
				for (int i = 1; i < qlist1_.Length; i++)
				{
					for (int j = 0; j < qlist1_[i].Length; j++)
					{
						ary.AddElement(new java.lang.JInteger(qlist1_[i][j]));
					}
				}
				qlist1_[0] = apdat_.IntegerVectorToIntAry(ary);
				list3_ = new int[partsLists.Size() + 1];
				list4_ = new int[partsLists.Size() + 1];
			}
			else if (type_ == 37)
			{
				ary = new Vector();
				for (int i = 0; i < apdat_.carData_.Length; i++)
				{
					if (apdat_.carData_[i].state_ == 1)
					{
						ary.AddElement(new java.lang.JInteger(i));
					}
				}
				list1_ = apdat_.IntegerVectorToIntAry(ary);
				for (int i = 0; i < list1_.Length - 1; i++)
				{
					for (int j = list1_.Length - 1; j > i; j--)
					{
						int prev = -apdat_.carData_[list1_[j - 1]].rank_;
						int cur = -apdat_.carData_[list1_[j]].rank_;
						if (prev > cur)
						{
							int tmp = list1_[j];
							list1_[j] = list1_[j - 1];
							list1_[j - 1] = tmp;
						}
					}
				}
			}
			else if (type_ == 19)
			{
				data.EntryData ed = apdat_.entryData_[arg1_];
				if (!refImgCircuits_)
				{
					imgCircuits_ = new bririlin.unity.ui.Image[list1_.Length];
					for (int i = 0; i < list1_.Length; i++)
					{
						data.CircuitData cd = apdat_.circuitData_[ed.circuits_[list1_[i]][0]];
						imgCircuits_[i] = bririlin.unity.ui.ResourceManager.LoadImage(apdat_.mapImageSource_[cd.course_], bririlin.unity.ui.Image.Format.Default, bririlin.unity.ui.Image.Filter.Default);
					}
				}
			}
			else if (type_ == 41)
			{
				ary = new Vector();
				for (int i = 0; i < apdat_.trainingData_.Length; i++)
				{
					data.TrainingData td = apdat_.trainingData_[i];
					if (td.state_ == 1)
					{
						ary.AddElement(new java.lang.JInteger(i));
					}
				}
				for (int pad = (ary.Size() + 5 - 1) / 5 * 5 - ary.Size(), i = 0; i < pad; i++)
				{
					ary.AddElement(new java.lang.JInteger(-1));
				}
				list1_ = apdat_.IntegerVectorToIntAry(ary);
				pagesNum_ = (list1_.Length + 5 - 1) / 5;
			}
			else if (type_ == TYPE_SPONSOR_PAY)
			{
				qlist1_ = JTool.MakeArray<int[][]>(new int[]{apdat_.sponsors_.Size() + 1, 3});
				for (int i = 0; i < qlist1_.Length; i++)
				{
					for (int j = 0; j < qlist1_[i].Length; j++)
					{
						qlist1_[i][j] = -1;
					}
				}
				qlist2_ = JTool.MakeArray<int[][]>(new int[]{apdat_.sponsors_.Size() + 1, 3});
				select_ = -1;
				value3_ = 0;
				for (int i = 0; i < apdat_.sponsors_.Size(); i++)
				{
					int id = ((java.lang.JInteger)apdat_.sponsors_.ElementAt(i)).IntValue();
					data.SponsorData sd = apdat_.sponsorData_[id];
					value3_ += sd.GetTotalPay();
				}
			}
			else if (type_ == 39 || type_ == 40)
			{
				list2_ = new int[apdat_.entryData_.Length];
				if (!apdat_.CheckAlreadyEvent(207))
				{
					apdat_.ExecEvent(207, null, null);
				}
				if (type_ == 39)
				{
					imgCircuits_ = new bririlin.unity.ui.Image[list1_.Length];
					for (int i = 0; i < list1_.Length; i++)
					{
						data.CircuitData cd = apdat_.circuitData_[apdat_.entryData_[list1_[i]].circuits_[0][0]];
						imgCircuits_[i] = bririlin.unity.ui.ResourceManager.LoadImage(apdat_.mapImageSource_[cd.course_], bririlin.unity.ui.Image.Format.Default, bririlin.unity.ui.Image.Filter.Default);
					}
				}
			}
			else if (type_ == TYPE_ANALYSIS)
			{
				resEvents_ = new bririlin.unity.ui.ResourceManager[3];
				eventIds_ = new int[]{2};
				SetEvent(0);
				value1_ = apdat_.garage_[arg1_].GetResearchFromAnalyze();
				if (value1_ <= 0)
				{
					value1_ = 1;
				}
				ary = new Vector();
				for (int i = 0; i < apdat_.groups_.Length; i++)
				{
					game.Group group = apdat_.groups_[i];
					if (group.driver_ != -1)
					{
						ary.AddElement(new java.lang.JInteger(group.driver_));
					}
					for (int j = 0; j < group.mechanic_.Size(); j++)
					{
						ary.AddElement(group.mechanic_.ElementAt(j));
					}
				}
				list1_ = apdat_.IntegerVectorToIntAry(ary);
				for (int i = 0; i < list1_.Length - 1; i++)
				{
					for (int j = list1_.Length - 1; j > i; j--)
					{
						if (apdat_.characters_[list1_[j - 1]].status_[10] < apdat_.characters_[list1_[j]].status_[10])
						{
							int tmp = list1_[j];
							list1_[j] = list1_[j - 1];
							list1_[j - 1] = tmp;
						}
					}
				}
			}
			else if (type_ == 10)
			{
				textLay_ = new bririlin.unity.ui.TextLayout(false, true);
				if (MyFormBase.Jp())
				{
					textLay_.SetSize(146f, 124f);
					textLay_.SetLineSpace(6);
				}
				else
				{
					textLay_.SetSize(186f, 124f);
					textLay_.SetLineSpace(8);
					textLay_.SetFontSize(11);
				}
				textLay_.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(MENU_RETIRE, MENU_RETIRE, MENU_RETIRE));
				textLay_.SetText(apdat_.manualTexts_[page_]);
				textLay_.Flush();
				if (apdat_.map_ != null)
				{
					ary3_ = new Vector();
					for (int i = 0; i < apdat_.updateResourceHumans_.Size(); i++)
					{
						ary3_.AddElement(apdat_.updateResourceHumans_.ElementAt(i));
					}
					game.Human human = new game.Human(1, 1006);
					human.color_ = apdat_.teamData_[0].color_;
					apdat_.updateResourceHumans_.AddElement(human);
					apdat_.UpdateResource(apdat_.updateResourceHumans_);
				}
			}
			else if (type_ == 9)
			{
				if (bririlin.unity.util.Language.English())
				{
					CONFIG_QUALITY = 0;
					CONFIG_SPEED = 1;
					CONFIG_BGM = 2;
					CONFIG_SE = 3;
					CONFIG_CURRENCY = 4;
					CONFIG_ORIENTATION = 5;
					CONFIG_CHANGE_SPEED = 6;
					CONFIG_NAMES = new string[]{"画面", "ｽﾋﾟｰﾄﾞ", "BGM", "効果音", "通貨単位", "画面回転", "速度表示"};
					CONFIG_VALUE_NAMES = new string[][]{new string[]{"描画優先", "速度優先"}, new string[]{"高速", "普通"}, new string[0], new string[0], new string[]{"円", "ドル"}, new string[]{"自動", "固定"}, new string[]{"km/h", "mph"}};
					CONFIG_VALUES = new int[]{393216, 458752, 524288, 589824, 655360, 720896, 1245184};
					CONFIG_VALUE_REVERSE = new bool[]{true, true, false, false, false, false, false};
					CONFIG_VALUE_MAX = new int[]{2, 2, 6, 6, 2, 2, 2};
				}
				else
				{
					CONFIG_QUALITY = 0;
					CONFIG_SPEED = 1;
					CONFIG_BGM = 2;
					CONFIG_SE = 3;
					CONFIG_ORIENTATION = 4;
					CONFIG_CHANGE_SPEED = 5;
					CONFIG_NAMES = new string[]{"画面", "ｽﾋﾟｰﾄﾞ", "BGM", "効果音", "画面回転"};
					CONFIG_VALUE_NAMES = new string[][]{new string[]{"描画優先", "速度優先"}, new string[]{"高速", "普通"}, new string[0], new string[0], new string[]{"自動", "固定"}};
					CONFIG_VALUES = new int[]{393216, 458752, 524288, 589824, 720896};
					CONFIG_VALUE_REVERSE = new bool[]{true, true, false, false, false};
					CONFIG_VALUE_MAX = new int[]{2, 2, 6, 6, 2};
				}
				value1_ = apdat_.save_.ints[9];
				value2_ = apdat_.save_.ints[15];
			}
			else if (type_ == 11)
			{
				InitDialog("ゲームセーブ中", string.Empty);
			}
			else if (type_ != 12)
			{
				if (type_ == TYPE_PAINT)
				{
					ary = new Vector();
					for (int i = 0; i < main.AppData.TEAMCOLOR_NAME.Length; i++)
					{
						ary.AddElement(new java.lang.JInteger(i));
					}
					list1_ = apdat_.IntegerVectorToIntAry(ary);
					game.Car car = apdat_.garage_[arg1_];
					for (int i = 0; i < list1_.Length; i++)
					{
						if (list1_[i] == car.color_)
						{
							page_ = i;
							break;
						}
					}
					for (int i = 0; i < list1_.Length; i++)
					{
						game.Human human = new game.Human(1, 1000 + car.base_);
						human.color_ = list1_[i];
						apdat_.updateResourceHumans_.AddElement(human);
					}
					apdat_.UpdateResource(apdat_.updateResourceHumans_);
				}
				else if (type_ == TYPE_SETUP)
				{
					data.EntryData ed = apdat_.entryData_[apdat_.save_.ints[25]];
					data.Character driver = apdat_.characters_[human_.driver_];
					game.Car car = human_.car_;
					int bonus = car.GetStatus(9);
					int[] statusIdx = new int[]{0, 2, 4};
					qlist1_ = JTool.MakeArray<int[][]>(new int[]{3, 2});
					list1_ = new int[3];
					list5_ = new int[3];
					for (int i = 0; i < list1_.Length; i++)
					{
						int value = driver.status_[statusIdx[i]] / 2;
						if (value > MENU_RETIRE)
						{
							value = MENU_RETIRE + (value - MENU_RETIRE) / 2;
						}
						if (value > TYPE_OFFERLIST)
						{
							value = TYPE_OFFERLIST + (value - TYPE_OFFERLIST) / 2;
						}
						qlist1_[i][0] = value * (TYPE_TAKEWINDOW + bonus) / 100;
						qlist1_[i][1] = value * 120 / 100;
						if (driver.stamina_ < TYPE_OFFERLIST)
						{
							qlist1_[i][1] = qlist1_[i][1] * 110 / 100;
						}
						else if (driver.stamina_ < MENU_RETIRE)
						{
							qlist1_[i][1] = qlist1_[i][1] * 100 / 100;
						}
						if (qlist1_[i][0] >= qlist1_[i][1])
						{
							qlist1_[i][0] = qlist1_[i][1] - 1;
						}
						qlist1_[i][0] += bonus / 2;
						qlist1_[i][1] += bonus / 2;
					}
					for (int tries = 0; tries < 100; tries++)
					{
						for (int i = 0; i < list1_.Length; i++)
						{
							list1_[i] = qlist1_[i][0] + main.AppData.Random(qlist1_[i][1] - qlist1_[i][0]);
						}
						int rate = 0;
						for (int i = 0; i < qlist1_.Length; i++)
						{
							rate += (list1_[i] - qlist1_[i][0]) * 100 / (qlist1_[i][1] - qlist1_[i][0]);
						}
						rate /= qlist1_.Length;
						if (rate < MENU_RETIRE)
						{
							mode_ = 0;
						}
						else if (rate < TYPE_SETUP)
						{
							mode_ = 1;
						}
						else if (rate < 95)
						{
							mode_ = 2;
						}
						else
						{
							mode_ = 3;
						}
						if (mode_ == 0)
						{
							apdat_.save_.ints[35]++;
						}
						else
						{
							apdat_.save_.ints[35] = 0;
						}
						if (apdat_.save_.ints[35] <= 1 || driver.stamina_ < TYPE_OFFERLIST)
						{
							break;
						}
					}
					car.driveBonus_[0] = list1_[0];
					car.driveBonus_[1] = list1_[1];
					car.driveBonus_[2] = list1_[2];
					human_.baseMaxRapid_ = human_.GetMaxRapid(false);
					result_ = apdat_.circuitData_[arg1_].GetPreliminary(ed, 0, car, true);
					arg2_ = 40;
					page_ = 0;
					list4_ = new int[3];
					if (driver.auraLevel_ != -1)
					{
						value3_ = 1;
					}
					if (!apdat_.CheckAlreadyEvent(208))
					{
						apdat_.ExecEvent(208, MyFormBase.LT(driver.name_), null);
					}
				}
				else if (type_ == 14)
				{
					long[] counts = new long[11];
					edItems_ = new string[11];
					edPoints_ = new long[11];
					edEffectPoints_ = new long[11];
					counts[0] = apdat_.save_.lngs[0];
					counts[1] = apdat_.save_.ints[22];
					counts[9] = apdat_.save_.ints[TYPE_DEVPARTS_GROUP];
					for (int i = 0; i < apdat_.entryData_.Length; i++)
					{
						data.EntryData ed = apdat_.entryData_[i];
						if (ed.highRank_ != 0)
						{
							continue;
						}
						if (ed.type_ == 0)
						{
							counts[2]++;
						}
						if (ed.type_ == 1)
						{
							counts[3]++;
						}
					}
					for (int i = 0; i < apdat_.carData_.Length; i++)
					{
						data.CarData cd = apdat_.carData_[i];
						if (cd.state_ == 1)
						{
							counts[5]++;
							for (int j = 0; j < cd.tuneCount_.Length; j++)
							{
								counts[7] += cd.tuneCount_[j];
							}
						}
					}
					for (int i = 0; i < apdat_.partsData_.Length; i++)
					{
						data.PartsData pd = apdat_.partsData_[i];
						if (pd.state_ == 2)
						{
							counts[6]++;
							counts[7] += pd.tuneCount_;
						}
					}
					for (int i = 0; i < apdat_.sponsorData_.Length; i++)
					{
						data.SponsorData sd = apdat_.sponsorData_[i];
						if (sd.state_ == 1)
						{
							counts[8]++;
						}
					}
					for (int i = 0; i < counts.Length; i++)
					{
						edPoints_[i] = counts[i] * POINT_MUL[i] / 100L;
					}
					int[] limits = new int[]{30000, 60000, 100000, 150000, 200000};
					foreach (int idx in new int[]{0, 9})
					{
						for (int i = 0; i < limits.Length; i++)
						{
							if (edPoints_[idx] > limits[i])
							{
								edPoints_[idx] = limits[i] + (edPoints_[idx] - limits[i]) / 2L;
							}
						}
					}
					for (int i = 0; i < POINT_PAGE[0] - 2; i++)
					{
						counts[4] += edPoints_[i];
					}
					edPoints_[4] = counts[4];
					for (int i = 0; i < POINT_PAGE[1] - 2; i++)
					{
						counts[10] += edPoints_[i];
					}
					edPoints_[10] = counts[10];
					POINT_STR = new string[]{MyFormBase.LT("最終資金  <0>万"), MyFormBase.LT("研究ﾃﾞｰﾀ  <0>pt"), MyFormBase.LT("優勝ﾚｰｽ   <0>種"), MyFormBase.LT("優勝GP    <0>種"), MyFormBase.LT("小計 <0>P"), MyFormBase.LT("車種      <0>種"), MyFormBase.LT("ﾊﾟｰﾂ      <0>種"), MyFormBase.LT("改良回数  <0>回"), MyFormBase.LT("ｽﾎﾟﾝｻｰ    <0>社"), MyFormBase.LT("累計宣伝  <0>pt"), MyFormBase.LT("合計 <0>P !!")};
					for (int i = 0; i < edPoints_.Length; i++)
					{
						edItems_[i] = bririlin.unity.util.StringUtil.Replace(POINT_STR[i], "<0>", main.AppData.CommaSeparate(counts[i]));
					}
				}
				else if (type_ == 8)
				{
					resEvents_ = new bririlin.unity.ui.ResourceManager[3];
					SetEvent(0);
				}
				else if (type_ == 17)
				{
					AddMenu(6, 1);
					AddMenu(7, 1);
					AddMenu(8, 1);
				}
				else if (type_ == 18)
				{
					bool hasCar = false;
					for (int i = 0; i < apdat_.takeCars_.Length; i++)
					{
						if (apdat_.takeCars_[i][0] == 1)
						{
							hasCar = true;
							break;
						}
					}
					if (hasCar)
					{
						mode_ = 1;
						list1_ = new int[2];
						list1_[0] = -1;
						for (int i = 0; i < apdat_.takeCars_.Length; i++)
						{
							if (apdat_.takeCars_[i][0] == 1)
							{
								list1_[0] = i;
								break;
							}
						}
						list1_[1] = -1;
						for (int i = 0; i < apdat_.takeParts_.Length; i++)
						{
							if (apdat_.takeParts_[i][0] == 1)
							{
								list1_[1] = i;
								break;
							}
						}
					}
				}
				else if (type_ == TYPE_REPAIR_CAR)
				{
					ary = new Vector();
					for (int i = 0; i < apdat_.garage_.Length; i++)
					{
						if (apdat_.garage_[i] == null)
						{
							continue;
						}
						game.Car car = apdat_.garage_[i];
						if (car.state_ != 0)
						{
							continue;
						}
						if (car.durability_ < car.GetStatus(3))
						{
							ary.AddElement(new java.lang.JInteger(i));
						}
					}
					list1_ = apdat_.IntegerVectorToIntAry(ary);
				}
				else if (type_ == TYPE_PARTS_EQUIP)
				{
					game.Car car = apdat_.garage_[arg1_];
					qlist1_ = JTool.MakeArray<int[][]>(new int[]{car.parts_.Length, 2});
					for (int i = 0; i < qlist1_.Length; i++)
					{
						qlist1_[i][0] = -1;
						qlist1_[i][1] = 0;
						if (car.parts_[i][0] == -1)
						{
							qlist1_[i][1] = 1;
						}
						else
						{
							qlist1_[i][0] = car.parts_[i][0];
						}
					}
					value1_ = apdat_.save_.ints[TYPE_TALENT_MENU];
					if (value1_ != -1)
					{
						if (apdat_.groups_[value1_].GetMemberNum() == 0 || apdat_.groups_[value1_].CheckWorkOccupy())
						{
							value1_ = -1;
						}
					}
					for (int i = 0; i < apdat_.groups_.Length; i++)
					{
						game.Group group = apdat_.groups_[i];
						if (group.GetMemberNum() == 0 || group.CheckWorkOccupy())
						{
							continue;
						}
						if (value1_ == -1 || apdat_.groups_[value1_].GetStatus(8) < group.GetStatus(8))
						{
							value1_ = i;
						}
					}
				}
				else if (type_ == 26)
				{
					if (!apdat_.CheckAlreadyEvent(215))
					{
						apdat_.ExecEvent(215, java.lang.JString.ValueOf(apdat_.save_.ints[34]), null);
					}
				}
				else if (type_ != TYPE_SPONSOR_INTRODUCTION)
				{
					if (type_ == TYPE_TUNEUPD_PARTS)
					{
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						data.PartsData pd = apdat_.partsData_[arg2_];
						qlist1_ = JTool.MakeArray<int[][]>(new int[]{15, 3});
						for (int i = 0; i < qlist1_.Length; i++)
						{
							qlist1_[i][0] = i;
						}
						int[] perf = pd.GetPerformance(true, pd.level_, pd.tuneCount_ - 1);
						for (int i = 0; i < perf.Length; i++)
						{
							qlist1_[i][1] = perf[i];
						}
						perf = pd.GetPerformance(true, pd.level_, pd.tuneCount_);
						for (int i = 0; i < perf.Length; i++)
						{
							qlist1_[i][2] = perf[i];
						}
						ary = new Vector();
						for (int i = 0; i < qlist1_.Length; i++)
						{
							if (qlist1_[i][1] == 0 && qlist1_[i][2] == 0 || data.PartsData.PERPARAMS[i][1] == 0)
							{
								continue;
							}
							ary.AddElement(qlist1_[i]);
						}
						qlist1_ = new int[ary.Size()][];
						for (int i = 0; i < qlist1_.Length; i++)
						{
							qlist1_[i] = (int[])ary.ElementAt(i);
						}
						if (!apdat_.CheckAlreadyEvent(261))
						{
							apdat_.ExecEvent(261, null, null);
						}
					}
					else if (type_ == TYPE_TUNEUPD_MACHINE)
					{
						data.CarData cd = apdat_.carData_[arg2_];
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						qlist1_ = JTool.MakeArray<int[][]>(new int[]{15, 3});
						for (int i = 0; i < cd.status_.Length; i++)
						{
							qlist1_[i][0] = i;
							qlist1_[i][1] = cd.status_[i];
						}
						int statusIdx = data.CarData.TUNESTATUS[arg3_];
						int up = cd.GetTuneUpValue(arg3_, cd.tuneCount_[arg3_]) + cd.tuneBonus_;
						cd.status_[statusIdx] += up;
						for (int i = 0; i < apdat_.garage_.Length; i++)
						{
							game.Car car = apdat_.garage_[i];
							if (car != null && car.base_ == cd.id_)
							{
								car.status_[statusIdx] += up;
							}
						}
						for (int i = 0; i < cd.status_.Length; i++)
						{
							qlist1_[i][2] = cd.status_[i];
						}
						ary = new Vector();
						for (int i = 0; i < 4; i++)
						{
							ary.AddElement(qlist1_[data.CarData.TUNESTATUS[i]]);
						}
						qlist1_ = new int[ary.Size()][];
						for (int i = 0; i < qlist1_.Length; i++)
						{
							qlist1_[i] = (int[])ary.ElementAt(i);
						}
					}
					else if (type_ == TYPE_LEVELUP_MACHINE_PARTS)
					{
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						ary2_ = new Vector();
						for (int i = 0; i < qlist1_.Length; i++)
						{
							int[] target = qlist1_[i];
							int[][] rows = null;
							if (target[0] == 0)
							{
								data.CarData cd = apdat_.carData_[target[1]];
								rows = JTool.MakeArray<int[][]>(new int[]{15, 3});
								for (int j = 0; j < cd.status_.Length; j++)
								{
									rows[j][0] = j;
									rows[j][1] = cd.status_[j];
								}
								int[] ups = cd.GetLevelUpValue(cd.level_);
								for (int j = 0; j < ups.Length; j++)
								{
									int statusIdx = data.CarData.TUNESTATUS[j];
									cd.status_[statusIdx] += ups[j];
									for (int k = 0; k < apdat_.garage_.Length; k++)
									{
										game.Car car = apdat_.garage_[k];
										if (car != null && car.base_ == cd.id_)
										{
											car.status_[statusIdx] += ups[j];
										}
									}
								}
								for (int j = 0; j < cd.status_.Length; j++)
								{
									rows[j][2] = cd.status_[j];
								}
								ary = new Vector();
								for (int j = 0; j < 4; j++)
								{
									ary.AddElement(rows[data.CarData.TUNESTATUS[j]]);
								}
								rows = new int[ary.Size()][];
								for (int j = 0; j < rows.Length; j++)
								{
									rows[j] = (int[])ary.ElementAt(j);
								}
							}
							else
							{
								data.PartsData pd = apdat_.partsData_[target[1]];
								rows = JTool.MakeArray<int[][]>(new int[]{15, 3});
								for (int j = 0; j < rows.Length; j++)
								{
									rows[j][0] = j;
								}
								int[] perf = pd.GetPerformance(true, pd.level_ - 1, pd.tuneCount_);
								for (int j = 0; j < perf.Length; j++)
								{
									rows[j][1] = perf[j];
								}
								perf = pd.GetPerformance(true, pd.level_, pd.tuneCount_);
								for (int j = 0; j < perf.Length; j++)
								{
									rows[j][2] = perf[j];
								}
								ary = new Vector();
								for (int j = 0; j < rows.Length; j++)
								{
									if (rows[j][1] == 0 && rows[j][2] == 0 || data.PartsData.PERPARAMS[j][1] == 0)
									{
										continue;
									}
									ary.AddElement(rows[j]);
								}
								rows = new int[ary.Size()][];
								for (int j = 0; j < rows.Length; j++)
								{
									rows[j] = (int[])ary.ElementAt(j);
								}
							}
							ary2_.AddElement(rows);
						}
					}
					else if (type_ == 20)
					{
						int pairNum = 1;
						if (apdat_.groups_.Length >= 2)
						{
							pairNum = 2;
						}
						qlist1_ = JTool.MakeArray<int[][]>(new int[]{pairNum, 2});
						for (int i = 0; i < qlist1_.Length; i++)
						{
							for (int j = 0; j < qlist1_.Length; j++)
							{
								qlist1_[i][j] = -1;
							}
						}
						data.EntryData ed = apdat_.entryData_[apdat_.save_.ints[25]];
						data.CircuitData cd = ed.GetCircuit();
						int count = 0;
						for (int i = 0; i < 2; i++)
						{
							int driverId = -1;
							int carId = -1;
							if (i == 0)
							{
								driverId = apdat_.save_.ints[MENU_RETIRE];
								carId = apdat_.save_.ints[31];
							}
							else
							{
								driverId = apdat_.save_.ints[32];
								carId = apdat_.save_.ints[33];
							}
							if (driverId == -1 || carId == -1)
							{
								continue;
							}
							int groupIdx = -1;
							int garageIdx = -1;
							for (int j = 0; j < apdat_.groups_.Length; j++)
							{
								if (apdat_.groups_[j].GetDriver() == driverId)
								{
									groupIdx = j;
								}
							}
							for (int j = 0; j < apdat_.garage_.Length; j++)
							{
								if (apdat_.garage_[j] != null && apdat_.garage_[j].id_ == carId)
								{
									garageIdx = j;
								}
							}
							if (groupIdx != -1 && garageIdx != -1)
							{
								qlist1_[count][0] = garageIdx;
								qlist1_[count][1] = groupIdx;
								count++;
							}
						}
						if (count == 0)
						{
							int bestGroupValue = int.MinValue;
							int bestGroup = -1;
							for (int i = 0; i < apdat_.groups_.Length; i++)
							{
								game.Group group = apdat_.groups_[i];
								if (group.driver_ == -1)
								{
									continue;
								}
								int value = group.GetStatus(0) + group.GetStatus(2) + group.GetStatus(4);
								if (bestGroupValue < value)
								{
									bestGroupValue = value;
									bestGroup = i;
								}
							}
							int bestCarValue = int.MinValue;
							int bestCar = -1;
							for (int i = 0; i < apdat_.garage_.Length; i++)
							{
								game.Car car = apdat_.garage_[i];
								if (car == null)
								{
									continue;
								}
								int value = car.GetStatus(0) + car.GetStatus(1) + car.GetStatus(2);
								value = value * car.durability_ / car.GetStatus(3);
								value = value * car.GetStatus(11 + cd.road_) / 100;
								if (bestCarValue < value)
								{
									bestCarValue = value;
									bestCar = i;
								}
							}
							qlist1_[0][0] = bestCar;
							qlist1_[0][1] = bestGroup;
						}
						list1_ = new int[2];
						list1_[0] = 1;
						list1_[1] = qlist1_.Length * 2;
					}
					else if (type_ == TYPE_MEMBERLIST)
					{
						game.Group target = null;
						if (arg1_ != -1)
						{
							target = apdat_.groups_[arg1_];
						}
						ary = new Vector();
						if (arg2_ == 1)
						{
							ary.AddElement(new java.lang.JInteger(4));
							ary.AddElement(new java.lang.JInteger(0));
							ary.AddElement(new java.lang.JInteger(1));
						}
						else
						{
							ary.AddElement(new java.lang.JInteger(0));
							ary.AddElement(new java.lang.JInteger(3));
							ary.AddElement(new java.lang.JInteger(4));
						}
						list2_ = apdat_.IntegerVectorToIntAry(ary);
						ary = new Vector();
						if (target != null)
						{
							ary.AddElement(new java.lang.JInteger(-10));
							if (target.driver_ == -1)
							{
								ary.AddElement(new java.lang.JInteger(-1));
							}
							else
							{
								ary.AddElement(new java.lang.JInteger(target.driver_));
							}
							ary.AddElement(new java.lang.JInteger(-15));
							for (int i = 0; i < target.mechanic_.Size(); i++)
							{
								ary.AddElement(target.mechanic_.ElementAt(i));
							}
							if (target.mechanic_.Size() < apdat_.GetMechanicMax())
							{
								ary.AddElement(new java.lang.JInteger(-2));
							}
						}
						else
						{
							for (int i = 0; i < apdat_.groups_.Length; i++)
							{
								game.Group group = apdat_.groups_[i];
								if (apdat_.groups_[i].GetMemberNum() == 0)
								{
									continue;
								}
								if (apdat_.groups_.Length > 1)
								{
									ary.AddElement(new java.lang.JInteger(-100 - i));
								}
								if (arg2_ != 1 && group.driver_ != -1)
								{
									ary.AddElement(new java.lang.JInteger(group.driver_));
								}
								for (int j = 0; j < group.mechanic_.Size(); j++)
								{
									ary.AddElement(group.mechanic_.ElementAt(j));
								}
							}
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] > -10)
							{
								select_ = i;
								break;
							}
						}
						if (list1_.Length <= 1)
						{
							select_ = 0;
						}
					}
					else if (type_ == TYPE_OFFERLIST)
					{
						ary = new Vector();
						for (int i = 0; i < apdat_.characters_.Length; i++)
						{
							data.Character ch = apdat_.characters_[i];
							if (ch.state_ == 0 || ch.team_ != -1 || ch.offerWeek_ < 0)
							{
								continue;
							}
							if (arg1_ == 1 && !ch.Check(4) || arg1_ == 2 && !ch.Check(8))
							{
								continue;
							}
							if (ch.Check(8) && !BitUtil.Check(apdat_.save_.ints[6], 16))
							{
								continue;
							}
							ary.AddElement(new java.lang.JInteger(i));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						for (int i = 0; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								int prev = apdat_.characters_[list1_[j - 1]].cost_;
								if (apdat_.characters_[list1_[j - 1]].Check(4))
								{
									prev += 1000000;
								}
								if (apdat_.characters_[list1_[j - 1]].new_)
								{
									prev += 100000000;
								}
								int cur = apdat_.characters_[list1_[j]].cost_;
								if (apdat_.characters_[list1_[j]].Check(4))
								{
									cur += 1000000;
								}
								if (apdat_.characters_[list1_[j]].new_)
								{
									cur += 100000000;
								}
								if (prev < cur)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
						int driverNum = 0;
						int mechanicNum = 0;
						for (int i = 0; i < list1_.Length; i++)
						{
							if (list1_[i] < 0)
							{
								continue;
							}
							if (apdat_.characters_[list1_[i]].Check(4))
							{
								driverNum++;
							}
							else
							{
								mechanicNum++;
							}
						}
						list3_ = new int[apdat_.characters_.Length];
						ary = new Vector();
						ary.AddElement(new java.lang.JInteger(5));
						ary.AddElement(new java.lang.JInteger(3));
						list2_ = apdat_.IntegerVectorToIntAry(ary);
						ary = new Vector();
						if (arg1_ == 0)
						{
							if (driverNum > 0)
							{
								ary.AddElement(new java.lang.JInteger(-10));
								for (int i = 0; i < list1_.Length; i++)
								{
									if (apdat_.characters_[list1_[i]].Check(4))
									{
										ary.AddElement(new java.lang.JInteger(list1_[i]));
									}
								}
							}
							if (mechanicNum > 0)
							{
								ary.AddElement(new java.lang.JInteger(-15));
								for (int i = 0; i < list1_.Length; i++)
								{
									if (apdat_.characters_[list1_[i]].Check(8))
									{
										ary.AddElement(new java.lang.JInteger(list1_[i]));
									}
								}
							}
							list1_ = apdat_.IntegerVectorToIntAry(ary);
							select_ = 1;
						}
						if (!apdat_.CheckAlreadyEvent(206) && mechanicNum > 0)
						{
							apdat_.ExecEvent(206, java.lang.JString.ValueOf(apdat_.GetMechanicMax()), null);
						}
						if (!apdat_.CheckAlreadyEvent(203) && !apdat_.CheckAlreadyEvent(256))
						{
							string text = string.Empty;
							if (driverNum > 0)
							{
								text += MyFormBase.LT("", (long)driverNum);
							}
							if (mechanicNum > 0)
							{
								if (driverNum > 0)
								{
									text += MyFormBase.LT("と、");
								}
								text += MyFormBase.LT("", (long)mechanicNum);
							}
							if (arg1_ == 2 && mechanicNum == 0)
							{
								apdat_.ExecEvent(256, text, null);
							}
							else
							{
								apdat_.ExecEvent(203, text, null);
							}
						}
					}
					else if (type_ == 22)
					{
						ary1_ = new Vector();
						for (int i = 0; i < apdat_.groups_.Length; i++)
						{
							for (int j = 0; j < apdat_.groups_[i].mechanic_.Size(); j++)
							{
								int id = ((java.lang.JInteger)apdat_.groups_[i].mechanic_.ElementAt(j)).IntValue();
								int index = ary1_.Size();
								int x = 20 * (index / 2) + 12 * (index % 2);
								int y = index % 2 * -8;
								ary1_.AddElement(new int[]{id, x, y});
							}
						}
						int driverCount = 1;
						int mechanicRows = (ary1_.Size() + 1) / 2;
						for (int i = 0; i < apdat_.groups_.Length; i++)
						{
							if (apdat_.groups_[i].driver_ == -1)
							{
								continue;
							}
							int x = 20 * (mechanicRows + driverCount);
							int y = 0;
							ary1_.AddElement(new int[]{apdat_.groups_[i].driver_, x, y});
							driverCount++;
						}
						int left = ((int[])ary1_.FirstElement())[1] - 8;
						int right = ((int[])ary1_.LastElement())[1] + 8;
						list1_ = new int[]{left, right};
					}
					else if (type_ == 23)
					{
						ary = new Vector();
						for (int i = 0; i < apdat_.characters_.Length; i++)
						{
							data.Character ch = apdat_.characters_[i];
							if (ch.team_ != -1 || !ch.Check(4) || ch.state_ == 0)
							{
								continue;
							}
							ary.AddElement(new java.lang.JInteger(i));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						for (int i = 0; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								if (apdat_.characters_[list1_[j - 1]].cost_ < apdat_.characters_[list1_[j]].cost_)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
					}
					else if (type_ == 33)
					{
						ary = new Vector();
						for (int i = 0; i < apdat_.characters_.Length; i++)
						{
							data.Character ch = apdat_.characters_[i];
							if (ch.team_ != -1 || !ch.Check(8) || ch.state_ == 0)
							{
								continue;
							}
							ary.AddElement(new java.lang.JInteger(i));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						for (int i = 0; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								if (apdat_.characters_[list1_[j - 1]].cost_ < apdat_.characters_[list1_[j]].cost_)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
					}
					else if (type_ == 34)
					{
						game.Group group = apdat_.groups_[value1_];
						ary = new Vector();
						for (int i = 0; i < group.mechanic_.Size(); i++)
						{
							int id = ((java.lang.JInteger)group.mechanic_.ElementAt(i)).IntValue();
							ary.AddElement(new java.lang.JInteger(id));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
					}
					else if (type_ == TYPE_GROUPINFO)
					{
						game.Group group = apdat_.groups_[value1_];
						ary = new Vector();
						ary.AddElement(new java.lang.JInteger(0));
						ary.AddElement(new java.lang.JInteger(3));
						ary.AddElement(new java.lang.JInteger(4));
						list2_ = apdat_.IntegerVectorToIntAry(ary);
						ary = new Vector();
						if (group.driver_ == -1)
						{
							ary.AddElement(new java.lang.JInteger(-1));
						}
						else
						{
							ary.AddElement(new java.lang.JInteger(group.driver_));
						}
						for (int i = 0; i < group.mechanic_.Size(); i++)
						{
							ary.AddElement(group.mechanic_.ElementAt(i));
						}
						if (group.mechanic_.Size() < apdat_.GetMechanicMax())
						{
							ary.AddElement(new java.lang.JInteger(-2));
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
					}
					else if (type_ == 31)
					{
						ary = new Vector();
						for (int i = 0; i < apdat_.carData_.Length; i++)
						{
							if (apdat_.carData_[i].state_ == 1)
							{
								ary.AddElement(new java.lang.JInteger(i));
							}
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						ary = new Vector();
						for (int i = 0; i < apdat_.driveData_.Length; i++)
						{
							if (apdat_.driveData_[i].state_ == 1)
							{
								ary.AddElement(new java.lang.JInteger(i));
							}
						}
						list2_ = apdat_.IntegerVectorToIntAry(ary);
						list3_ = new int[2];
					}
					else if (type_ == 32 || type_ == TYPE_TAKEPARTS)
					{
						int start = 0;
						if (list1_[0] == -1)
						{
							start = 1;
						}
						for (int i = start; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								int prev = apdat_.partsData_[list1_[j - 1]].type_ * 100 - apdat_.partsData_[list1_[j - 1]].rank_;
								int cur = apdat_.partsData_[list1_[j]].type_ * 100 - apdat_.partsData_[list1_[j]].rank_;
								if (prev > cur)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
						Vector partsLists = new Vector();
						Vector partsTypes = new Vector();
						for (int t = 0; t < apdat_.partsTypeData_.Length; t++)
						{
							ary = new Vector();
							for (int i = 0; i < list1_.Length; i++)
							{
								int id = list1_[i];
								if (id != -1 && apdat_.partsData_[id].type_ == t)
								{
									ary.AddElement(new java.lang.JInteger(id));
								}
							}
							if (ary.Size() > 0)
							{
								partsTypes.AddElement(new java.lang.JInteger(t));
								partsLists.AddElement(apdat_.IntegerVectorToIntAry(ary));
							}
						}
						qlist1_ = new int[partsLists.Size() + 1][];
						qlist1_[0] = list1_;
						list1_ = new int[partsLists.Size() + 1];
						list1_[0] = -1;
						for (int i = 0; i < partsLists.Size(); i++)
						{
							list1_[i + 1] = ((java.lang.JInteger)partsTypes.ElementAt(i)).IntValue();
							qlist1_[i + 1] = (int[])partsLists.ElementAt(i);
						}
						for (int i = 0; i < qlist1_[0].Length; i++)
						{
							if (qlist1_[0][i] == arg1_)
							{
								select_ = i;
								break;
							}
						}
						list3_ = new int[partsLists.Size() + 1];
						list4_ = new int[partsLists.Size() + 1];
						list3_[0] = select_;
						ScrollUpdate(qlist1_[0].Length, 5, list3_[0]);
						list4_[0] = scrollValue_;
					}
					else if (type_ == 29)
					{
						ary = new Vector();
						for (int i = 0; i < apdat_.itemData_.Length; i++)
						{
							data.ItemData item = apdat_.itemData_[i];
							if (item.category_ != 1)
							{
								continue;
							}
							if (item.state_ == 1)
							{
								ary.AddElement(new java.lang.JInteger(i));
							}
						}
						list1_ = apdat_.IntegerVectorToIntAry(ary);
						for (int i = 0; i < list1_.Length - 1; i++)
						{
							for (int j = list1_.Length - 1; j > i; j--)
							{
								int prev = list1_[j - 1];
								if (apdat_.itemData_[prev].state_ == 1)
								{
									prev += 1000;
								}
								int cur = list1_[j];
								if (apdat_.itemData_[cur].state_ == 1)
								{
									cur += 1000;
								}
								if (prev > cur)
								{
									int tmp = list1_[j];
									list1_[j] = list1_[j - 1];
									list1_[j - 1] = tmp;
								}
							}
						}
						list2_ = new int[apdat_.itemData_.Length];
					}
					else if (type_ == TYPE_GETITEM)
					{
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						jingle_ = 5;
					}
					else if (type_ == TYPE_GARAGE || type_ == TYPE_RACE_MACHINE)
					{
						if (type_ == TYPE_GARAGE || type_ == TYPE_SCRAP || type_ == TYPE_SALE_CAR)
						{
							ary = new Vector();
							for (int i = 0; i < apdat_.garage_.Length; i++)
							{
								if (type_ == TYPE_GARAGE)
								{
									ary.AddElement(new java.lang.JInteger(i));
								}
							}
							list1_ = apdat_.IntegerVectorToIntAry(ary);
						}
					}
					else if (type_ == 27)
					{
						list2_ = new int[apdat_.sponsorData_.Length];
					}
					else if (type_ == TYPE_DEVELOPED_MACHINE)
					{
						game.Group group = apdat_.groups_[arg1_];
						game.Car car = group.car_;
						data.CarData cd = car.GetData();
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						list1_ = new int[3];
						list2_ = new int[3];
						int baseSum = cd.GetStatus(car.drive_, 0) + cd.GetStatus(car.drive_, 1) + cd.GetStatus(car.drive_, 2);
						int carSum = car.status_[0] + car.status_[1] + car.status_[2];
						list3_ = new int[]{carSum, baseSum};
					}
					else if (type_ == TYPE_DEVELOPED_PARTS)
					{
						game.Group group = apdat_.groups_[arg1_];
						game.Car car = group.car_;
						data.CarData cd = car.GetData();
						resEvents_ = new bririlin.unity.ui.ResourceManager[3];
						eventIds_ = new int[]{2};
						SetEvent(0);
						list1_ = new int[list4_.Length];
						list2_ = new int[list4_.Length];
						int max = list4_.Length * 100;
						int sum = 0;
						for (int i = 0; i < list4_.Length; i++)
						{
							sum += car.parts_[list4_[i]][3];
						}
						list3_ = new int[]{sum, max};
					}
				}
			}
			return true;
		}
	}
}
