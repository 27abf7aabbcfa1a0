/*
 * Saves and restores the whole game state held by AppData, and draws a few shared dialog shapes.
 * SaveGame writes each collection into its own numbered entry of save_.bins, each through a fresh
 * ByteArrayOutputStream, then stores save_ as one record and updates the per-slot summary in
 * sysSave_. LoadGame reads that record into a fresh Property and calls NewData to reset every data
 * object. It then reads each bin back in the same field order it was written, so the two methods
 * must change together. InitCheckScriptData groups data objects by their timing_ value, and both
 * NewData and LoadGame rebuild those groups.
 */
using System;
using bririlin.common.cfg;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;

using Real = System.Single;
using Char = System.Char;
using Integer = java.lang.JInteger;
using game;
using data;

namespace main
{
    public partial class AppData
    {
        /// <summary>
        /// For each timing value from 1 up to TIMING_END - 1, collects every non-null character,
        /// entry, event, item, sponsor and training object whose timing_ equals that value, in that
        /// category order. The group is stored as a BaseData array, and checkScriptIndex_ for that
        /// timing is set to the group's length. Example: if timing 3 matches two characters and one
        /// item, checkScriptData_[3] holds the two characters and then the item, and
        /// checkScriptIndex_[3] is 3.
        /// </summary>
        public void InitCheckScriptData()
        {
            this.checkScriptWait_ = 0;
            // Sized TIMING_END with every entry 0; entry 0 is never set below, because the loop
            // starts at 1.
            this.checkScriptIndex_ = new int[TIMING_END];

            // Row 0 is never replaced by the loop below, so it keeps whatever this call gives it.
            this.checkScriptData_ = java.util.JTool.MakeArray<BaseData[][]>(TIMING_END, 0);


            // Starts at 1, so objects with timing_ 0 are never gathered into any group.
            for (int i = 1; i < this.checkScriptData_.Length; ++i)
            {
                java.util.Vector v = new java.util.Vector();

                for (int j = 0; j < characters_.Length; ++j)
                {
                    if (characters_[j] != null)
                    {
                        if (characters_[j].timing_ == i)
                        {
                            v.AddElement(characters_[j]);
                        }
                    }
                }

                for (int j = 0; j < entryData_.Length; ++j)
                {
                    if (entryData_[j] != null)
                    {
                        if (entryData_[j].timing_ == i)
                        {
                            v.AddElement(entryData_[j]);
                        }
                    }
                }

                for (int j = 0; j < eventData_.Length; ++j)
                {
                    if (eventData_[j] != null)
                    {
                        if (eventData_[j].timing_ == i)
                        {
                            v.AddElement(eventData_[j]);
                        }
                    }
                }

                for (int j = 0; j < itemData_.Length; ++j)
                {
                    if (itemData_[j] != null)
                    {
                        if (itemData_[j].timing_ == i)
                        {
                            v.AddElement(itemData_[j]);
                        }
                    }
                }

                for (int j = 0; j < sponsorData_.Length; ++j)
                {
                    if (sponsorData_[j] != null)
                    {
                        if (sponsorData_[j].timing_ == i)
                        {
                            v.AddElement(sponsorData_[j]);
                        }
                    }
                }

                for (int j = 0; j < trainingData_.Length; ++j)
                {
                    if (trainingData_[j] != null)
                    {
                        if (trainingData_[j].timing_ == i)
                        {
                            v.AddElement(trainingData_[j]);
                        }
                    }
                }


                // Copying the vector into a typed array keeps the order of insertion, so
                // categories appear in the order of the loops above.
                this.checkScriptData_[i] = new BaseData[v.Size()];
                for (int j = 0; j < v.Size(); ++j)
                {
                    this.checkScriptData_[i][j] = (BaseData)v.ElementAt(j);
                }
                // The index starts at the group length; LoadGame later overwrites these values
                // with the saved ones.
                this.checkScriptIndex_[i] = this.checkScriptData_[i].Length;
            }
        }

        /// <summary>
        /// Puts every data object back into its new-game state with NewGame, then assigns character
        /// teams and rebuilds the timing groups. Only chipModels_ is null-checked here, so every
        /// element of the other arrays must be non-null when this runs.
        /// </summary>
        public void NewData()
        {
            for (int i = 0; i < chipModels_.Length; i++)
            {
                if (chipModels_[i] != null)
                {
                    chipModels_[i].NewGame();
                }
            }

            for (int i = 0; i < this.characters_.Length; ++i)
            {
                this.characters_[i].NewGame();
            }
            for (int i = 0; i < this.teamData_.Length; ++i)
            {
                this.teamData_[i].NewGame();
            }
            for (int i = 0; i < this.circuitData_.Length; ++i)
            {
                this.circuitData_[i].NewGame();
            }
            for (int i = 0; i < this.entryData_.Length; ++i)
            {
                this.entryData_[i].NewGame();
            }
            for (int i = 0; i < this.sponsorData_.Length; ++i)
            {
                this.sponsorData_[i].NewGame();
            }
            for (int i = 0; i < this.carData_.Length; ++i)
            {
                this.carData_[i].NewGame();
            }
            for (int i = 0; i < this.driveData_.Length; ++i)
            {
                this.driveData_[i].NewGame();
            }
            for (int i = 0; i < this.itemData_.Length; ++i)
            {
                this.itemData_[i].NewGame();
            }
            for (int i = 0; i < this.trainingData_.Length; ++i)
            {
                this.trainingData_[i].NewGame();
            }
            for (int i = 0; i < this.partsTypeData_.Length; ++i)
            {
                this.partsTypeData_[i].NewGame();
            }
            for (int i = 0; i < this.partsData_.Length; ++i)
            {
                this.partsData_[i].NewGame();
            }

            // Each racers_ row keeps a character id at index 2 and a team at index 0, and -1 at
            // index 2 means no character. Example: a row {4, x, 7} sets characters_[7].team_ to 4.
            // This runs after all NewGame calls so those resets cannot overwrite the team.
            for (int i = 0; i < this.entryData_.Length; ++i)
            {
                for (int j = 0; j < this.entryData_[i].racers_.Length; ++j)
                {
                    int chara = this.entryData_[i].racers_[j][2];

                    if (chara != -1)
                    {
                        characters_[chara].team_ = this.entryData_[i].racers_[j][0];
                    }
                }
            }
            // Runs last because it groups objects by the timing_ values that the NewGame calls
            // above have just reset.
            this.InitCheckScriptData();
        }

        /// <summary>
        /// auto selects the auto-save record range instead of the manual one, both offset by
        /// currentSaveSlot_. saveLine_ is stepped through fixed values to mark how far the save has
        /// got. Every bin is rebuilt from current state before save_ is written, then the system
        /// summary is refreshed and persisted by SaveSystem.
        /// </summary>
        public void SaveGame(bool auto)
        {

            RecordStore rms = null;
            java.io.ByteArrayOutputStream bout = null;

            try
            {

                // Stamps the record with the default version value, so every saved record carries
                // that value from defSaveI_.
                this.save_.ints[SAVEI_SAVEDATA_VERSION] = AppData.defSaveI_[SAVEI_SAVEDATA_VERSION];


                this.saveLine_ = 0;

                // The event counter array itself is placed into the property and written when
                // save_ is serialized below.
                save_.pros[SAVEP_EVENT_NUM].ints = eventNum_;


                this.saveLine_ = 1;

                // The string table is emptied first and written as bin 18 only after all other
                // bins, so any strings added during the Serialize calls in between end up in the
                // saved table.
                strTable_ = new java.util.Vector();



                // Bin 5 layout: an int count, then for each popup entry a one-byte length, that
                // many ints, an int mod and a string dir. Example: entry {[5, 9], 2, "x"} gives
                // byte 2, ints 5 and 9, int 2, then the string.
                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteInt(bout, this.popupScriptBuffer_.Size());

                this.saveLine_ = 2;

                for (int i = 0; i < this.popupScriptBuffer_.Size(); ++i)
                {
                    this.saveLine_ = 3;
                    object[] entry = (object[])this.popupScriptBuffer_.ElementAt(i);

                    this.saveLine_ = 4;

                    int[] evt = (int[])entry[0];
                    int mod = ((Integer)entry[1]).IntValue();
                    string dir = (string)entry[2];

                    this.saveLine_ = 5;

                    // The length goes through a signed byte cast, so an event array longer than
                    // 127 ints does not keep its length in the saved data.
                    StreamUtil.WriteByte(bout, (sbyte)evt.Length);
                    for (int j = 0; j < evt.Length; ++j)
                    {
                        StreamUtil.WriteInt(bout, evt[j]);
                    }

                    this.saveLine_ = 6;

                    StreamUtil.WriteInt(bout, mod);
                    StreamUtil.WriteString(bout, dir);

                    this.saveLine_ = 7;
                }

                this.saveLine_ = 8;
                save_.bins[5] = bout.ToByteArray();

                this.saveLine_ = 9;

                bout.Close();

                this.saveLine_ = 10;

                // 登場しているキャラクタの状態を保存します。

                bout = new java.io.ByteArrayOutputStream();

                this.saveLine_ = 11;

                // Bin 2 holds no count: the loop runs characterSource_.Length times over
                // characters_, and LoadGame reads one record for each element of its rebuilt
                // characters_ array. The two lengths must therefore agree.
                for (int i = 0; i < this.characterSource_.Length; ++i)
                {
                    this.saveLine_ = 12;

                    this.characters_[i].Serialize(bout);

                    this.saveLine_ = 13;
                }

                this.saveLine_ = 14;

                save_.bins[2] = bout.ToByteArray();


                bout.Close();

                this.saveLine_ = 15;

                // 人々の状態を保存します。

                bout = new java.io.ByteArrayOutputStream();
                // Bin 1 holds every human in one list; LoadGame splits them again by type_ into
                // humans_.
                this.SerializeHumans(bout, this.allHumans_);
                this.save_.bins[1] = bout.ToByteArray();
                bout.Close();

                // 延期イベントデータ

                bout = new java.io.ByteArrayOutputStream();

                // Bin 0 layout: an int count followed by each delayed event's own serialized data.
                StreamUtil.WriteInt(bout, this.delayEvents_.Size());

                for (int i = 0; i < this.delayEvents_.Size(); ++i)
                {
                    DelayEvent e = (DelayEvent)this.delayEvents_.ElementAt(i);
                    e.Serialize(bout);
                }


                save_.bins[0] = bout.ToByteArray();
                bout.Close();


                this.saveLine_ = 24;
                // 記録保存

                bout = new java.io.ByteArrayOutputStream();
                // Bin 3 is a flat run of longs with no dimensions stored. LoadGame allocates
                // REPORTTERM_END × REPORTTYPE_END × REPORT_END and reads in the same i, j, k
                // order. Example: a 2×3×4 array is 24 longs, written with k varying fastest.
                for (int i = 0; i < this.recordReports_.Length; ++i)
                {
                    for (int j = 0; j < this.recordReports_[i].Length; ++j)
                    {
                        for (int k = 0; k < this.recordReports_[i][j].Length; ++k)
                        {
                            StreamUtil.WriteLong(bout, this.recordReports_[i][j][k]);
                        }
                    }
                }
                this.save_.bins[3] = bout.ToByteArray();
                bout.Close();

                this.saveLine_ = 25;

                // チップ

                bout = new java.io.ByteArrayOutputStream();
                // Bin 4 has no count and skips null chip slots, so save and load must agree on
                // which slots are null.
                for (int i = 0; i < chipModels_.Length; i++)
                {
                    if (chipModels_[i] != null)
                    {
                        chipModels_[i].Serialize(bout);
                    }
                }
                this.save_.bins[4] = bout.ToByteArray();
                bout.Close();


                this.saveLine_ = 26;

                // サーキット

                bout = new java.io.ByteArrayOutputStream();
                // From here, most collections use the same layout: a one-byte element count, then
                // each element's data. On load, only elements that still fit the current array are
                // deserialized.
                StreamUtil.WriteByte(bout, (sbyte)this.circuitData_.Length);
                for (int i = 0; i < this.circuitData_.Length; ++i)
                {
                    this.circuitData_[i].Serialize(bout);
                }
                this.save_.bins[8] = bout.ToByteArray();
                bout.Close();

                // 大会

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.entryData_.Length);
                for (int i = 0; i < this.entryData_.Length; ++i)
                {
                    this.entryData_[i].Serialize(bout);
                }
                this.save_.bins[9] = bout.ToByteArray();
                bout.Close();

                // スポンサー

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.sponsorData_.Length);
                for (int i = 0; i < this.sponsorData_.Length; ++i)
                {
                    this.sponsorData_[i].Serialize(bout);
                }
                this.save_.bins[10] = bout.ToByteArray();
                bout.Close();

                // 受け取り済みあれす

                bout = new java.io.ByteArrayOutputStream();
                // Bin 20 layout: a one-byte count of sponsor ids followed by one int per id.
                StreamUtil.WriteByte(bout, (sbyte)this.sponsors_.Size());
                for (int i = 0; i < this.sponsors_.Size(); ++i)
                {
                    int sponsorId = ((Integer)this.sponsors_.ElementAt(i)).IntValue();

                    StreamUtil.WriteInt(bout, sponsorId);
                }
                this.save_.bins[20] = bout.ToByteArray();
                bout.Close();

                // チーム

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.teamData_.Length);
                for (int i = 0; i < this.teamData_.Length; ++i)
                {
                    this.teamData_[i].Serialize(bout);
                }
                this.save_.bins[6] = bout.ToByteArray();
                bout.Close();

                // グループ

                bout = new java.io.ByteArrayOutputStream();
                // The group count saved here also sets the size of groups_ when it is loaded.
                StreamUtil.WriteByte(bout, (sbyte)this.groups_.Length);
                for (int i = 0; i < this.groups_.Length; ++i)
                {
                    this.groups_[i].Serialize(bout);
                }
                this.save_.bins[7] = bout.ToByteArray();
                bout.Close();


                // 車1

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.carData_.Length);
                for (int i = 0; i < this.carData_.Length; ++i)
                {
                    this.carData_[i].Serialize(bout);
                }
                this.save_.bins[11] = bout.ToByteArray();
                bout.Close();

                // 車2

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.driveData_.Length);
                for (int i = 0; i < this.driveData_.Length; ++i)
                {
                    this.driveData_[i].Serialize(bout);
                }
                this.save_.bins[12] = bout.ToByteArray();
                bout.Close();


                // アイテム

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.itemData_.Length);
                for (int i = 0; i < this.itemData_.Length; ++i)
                {
                    this.itemData_[i].Serialize(bout);
                }
                this.save_.bins[13] = bout.ToByteArray();
                bout.Close();

                // トレーニング

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.trainingData_.Length);
                for (int i = 0; i < this.trainingData_.Length; ++i)
                {
                    this.trainingData_[i].Serialize(bout);
                }
                this.save_.bins[17] = bout.ToByteArray();
                bout.Close();

                // パーツカテゴリ

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.partsTypeData_.Length);
                for (int i = 0; i < this.partsTypeData_.Length; ++i)
                {
                    this.partsTypeData_[i].Serialize(bout);
                }
                this.save_.bins[19] = bout.ToByteArray();
                bout.Close();

                // パーツ

                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteByte(bout, (sbyte)this.partsData_.Length);
                for (int i = 0; i < this.partsData_.Length; ++i)
                {
                    this.partsData_[i].Serialize(bout);
                }
                this.save_.bins[14] = bout.ToByteArray();
                bout.Close();


                // ガレージ

                bout = new java.io.ByteArrayOutputStream();
                // Bin 16 layout: a one-byte slot count, then for each slot a boolean presence
                // flag, followed by the car's data only when present. Empty garage slots therefore
                // come back as null.
                StreamUtil.WriteByte(bout, (sbyte)this.garage_.Length);
                for (int i = 0; i < this.garage_.Length; ++i)
                {
                    StreamUtil.WriteBoolean(bout, !(this.garage_[i] == null));

                    if (this.garage_[i] != null)
                    {
                        this.garage_[i].Serialize(bout);
                    }
                }
                this.save_.bins[16] = bout.ToByteArray();
                bout.Close();

                // チェック script  work

                bout = new java.io.ByteArrayOutputStream();
                // Bin 21 layout: the wait value, then one int for every entry of checkScriptIndex_
                // (TIMING_END entries), with no count.
                StreamUtil.WriteInt(bout, this.checkScriptWait_);
                for (int i = 0; i < checkScriptIndex_.Length; i++)
                {
                    StreamUtil.WriteInt(bout, this.checkScriptIndex_[i]);
                }
                this.save_.bins[21] = bout.ToByteArray();
                bout.Close();



                // Bin 18 layout: an int count then the strings, written last so it holds
                // everything added to strTable_ since it was emptied above.
                bout = new java.io.ByteArrayOutputStream();
                StreamUtil.WriteInt(bout, this.strTable_.Size());
                for (int i = 0; i < this.strTable_.Size(); ++i)
                {
                    StreamUtil.WriteString(bout, (string)this.strTable_.ElementAt(i));
                }
                this.save_.bins[18] = bout.ToByteArray();
                bout.Close();




                // Record number is the base of the chosen range plus the slot. Example: a manual
                // save in slot 2 writes record RSSYS_SAVE1 + 2.
                rms = RecordStore.OpenRecordStore(RS_SYSTEM);
                rms.WriteRecord((auto ? RSSYS_AUTO1 : RSSYS_SAVE1) + currentSaveSlot_, this.save_.ToByteArray());

                this.saveLine_ = 31;

                // Packs the in-game date as year*10000 + month*100 + week. Example: year 3, month
                // 4, week 2 gives 30402. Month and week must stay below 100 for the fields not to
                // overlap.
                this.sysSave_.ints[(auto ? SYSSAVEI_AUTO1_DATE : SYSSAVEI_SAVE1_DATE) + currentSaveSlot_] = this.save_.ints[SAVEI_YEAR] * 100 * 100 + this.save_.ints[SAVEI_MONTH] * 100 + this.save_.ints[SAVEI_WEEK];
                // The money value is stored as its decimal string for the slot summary.
                this.sysSave_.strs[(auto ? SYSSAVES_AUTO1_MONEY : SYSSAVES_SAVE1_MONEY) + currentSaveSlot_] = java.lang.JString.ValueOf(this.save_.lngs[SAVEL_MONEY]);
                this.sysSave_.strs[(auto ? SYSSAVES_AUTO1_NAME : SYSSAVES_SAVE1_NAME) + currentSaveSlot_] = save_.strs[SAVES_NAME];

                this.sysSave_.ints[SYSSAVEI_TITLE_TEAMCOLOR] = this.teamData_[0].color_;

                java.util.Vector cars = new java.util.Vector();
                java.util.Vector racers = new java.util.Vector();

                // Only groups whose driver_ is not -1 contribute a candidate title driver.
                for (int i = 0; i < groups_.Length; i++)
                {
                    if (groups_[i].driver_ != -1)
                    {
                        racers.AddElement(new Integer(groups_[i].driver_));
                    }
                }

                for (int i = 0; i < garage_.Length; i++)
                {
                    if (garage_[i] != null)
                    {
                        cars.AddElement(garage_[i]);
                    }
                }

                // Car and car colour default to 0 when the garage is empty; otherwise one garage
                // car chosen through Random supplies both values.
                this.sysSave_.ints[SYSSAVEI_TITLE_CAR] = 0;
                this.sysSave_.ints[SYSSAVEI_TITLE_CARCOLOR] = 0;
                if (cars.Size() > 0)
                {
                    Car car = (Car)cars.ElementAt(Random(cars.Size()));
                    this.sysSave_.ints[SYSSAVEI_TITLE_CAR] = car.base_;
                    this.sysSave_.ints[SYSSAVEI_TITLE_CARCOLOR] = car.color_;
                }

                // Stays -1 when no group has a driver.
                this.sysSave_.ints[SYSSAVEI_TITLE_DRIVER] = -1;
                if (racers.Size() > 0)
                {
                    this.sysSave_.ints[SYSSAVEI_TITLE_DRIVER] = ((Integer)racers.ElementAt(Random(racers.Size()))).IntValue();
                }

                this.saveLine_ = 32;

                // 完全上書き
                this.SaveSystem();
                this.saveLine_ = 33;

                this.saveLine_ = 34;
            }
            finally
            {
                // bout always refers to the most recent stream, and rms is non-null only after
                // OpenRecordStore returned. Both are therefore closed even when a step above
                // throws.
                if (bout != null)
                {
                    bout.Close();
                    bout = null;
                }
                if (rms != null)
                {
                    rms.CloseRecordStore();
                    rms = null;
                }
            }



        }




        /// <summary>
        /// Selects slot as the current save and persists that choice through SaveSystem before any
        /// read, so the choice is recorded even if the load then throws. point records progress and
        /// is logged in debug builds on failure. Order matters: NewData must run before any bin is
        /// read so that loaded values overwrite new-game defaults, and InitCheckScriptData must run
        /// before bin 21 so the saved indices replace the rebuilt ones.
        /// </summary>
        public void LoadGame(int slot, bool auto)
        {

            RecordStore rms = null;
            java.io.ByteArrayInputStream bi = null;

            currentSaveSlot_ = slot;
            sysSave_.ints[SYSSAVEI_CURRENT_SAVE] = slot;
            SaveSystem();

            int count = 0, point = 0;

            try
            {
                // 必要なクラス達が実体化された直後であること。

                rms = RecordStore.OpenRecordStore(RS_SYSTEM);
                // The record is read through the static ReadRecord from the slot's number in the
                // auto or manual range, mirroring SaveGame.
                byte[] bin = RecordStore.ReadRecord(RS_SYSTEM, (auto ? RSSYS_AUTO1 : RSSYS_SAVE1) + currentSaveSlot_);

                // A fresh Property built from the defaults receives the loaded record, so entries
                // absent from the record keep their default values.
                this.save_ = new Property(AppData.defSaveP_, AppData.defSaveI_, AppData.defSaveL_, AppData.defSaveS_, AppData.defSaveB_);
                this.save_.Load(bin);

                point = 1;
                this.NewData();

                point = 2;

                this.strTable_ = new java.util.Vector();
                // An empty bin 18 leaves the string table empty.
                if (this.save_.bins[18].Length > 0)
                {
                    bi = new java.io.ByteArrayInputStream(this.save_.bins[18]);
                    count = StreamUtil.ReadInt(bi);
                    for (int i = 0; i < count; ++i)
                    {
                        this.strTable_.AddElement(StreamUtil.ReadString(bi));
                    }
                    bi.Close();
                }

                point = 3;
                bi = new java.io.ByteArrayInputStream(this.save_.bins[5]);
                this.popupScriptBuffer_ = new java.util.Vector();
                count = StreamUtil.ReadInt(bi);
                for (int i = 0; i < count; ++i)
                {
                    // Mirrors the popup layout in SaveGame: a one-byte length, that many ints, an
                    // int mod and a string dir per entry.
                    int[] evt = new int[StreamUtil.ReadByte(bi)];
                    for (int j = 0; j < evt.Length; ++j)
                    {
                        evt[j] = StreamUtil.ReadInt(bi);
                    }
                    int mod = StreamUtil.ReadInt(bi);
                    string dir = StreamUtil.ReadString(bi);

                    this.popupScriptBuffer_.AddElement(new object[] { evt, new Integer(mod), dir });
                }
                bi.Close();
                point = 4;

                // characters_ is rebuilt from characterSource_ before bin 2 is read, and one
                // character record is read for each element of the adjusted array.
                this.characters_ = new Character[this.characterSource_.Length];
                for (int i = 0; i < this.characterSource_.Length; ++i)
                {
                    this.characters_[i] = new Character(i, this.characterSource_[i]);
                }
                this.characters_ = (Character[])AdjustDataList(this.characters_, 0);

                point = 5;

                bi = new java.io.ByteArrayInputStream(save_.bins[2]);
                for (int i = 0; i < this.characters_.Length; ++i)
                {
                    this.characters_[i].Deserialize(bi);
                }
                bi.Close();

                point = 6;
                bi = new java.io.ByteArrayInputStream(save_.bins[1]);
                allHumans_ = DeserializeHumans(bi);

                bi.Close();

                point = 7;
                // Three per-type lists, so every loaded human's type_ must be 0, 1 or 2.
                this.humans_ = new java.util.Vector[3];
                for (int i = 0; i < this.humans_.Length; ++i)
                {
                    humans_[i] = new java.util.Vector();
                }

                for (int i = 0; i < this.allHumans_.Size(); ++i)
                {
                    Human h = (Human)this.allHumans_.ElementAt(i);
                    this.humans_[h.type_].AddElement(h);
                }

                point = 8;



                // The counter array is sized to the current eventData_, and only the overlapping
                // part is copied. Example: 120 saved counters with 100 events copies 100; 80 saved
                // counters leaves the last 20 at 0.
                eventNum_ = new int[this.eventData_.Length];
                count = this.save_.pros[SAVEP_EVENT_NUM].ints.Length;
                if (count > eventNum_.Length) { count = eventNum_.Length; }
                java.lang.JSystem.Arraycopy(save_.pros[SAVEP_EVENT_NUM].ints, 0, eventNum_, 0, count);

                point = 9;


                this.delayEvents_ = new java.util.Vector();

                bi = new java.io.ByteArrayInputStream(this.save_.bins[0]);
                count = StreamUtil.ReadInt(bi);
                for (int i = 0; i < count; ++i)
                {
                    DelayEvent e = new DelayEvent();
                    e.Deserialize(bi);
                    this.delayEvents_.AddElement(e);
                }
                bi.Close();

                point = 10;

                // 記録

                bi = new java.io.ByteArrayInputStream(this.save_.bins[3]);

                // Any exception while reading reports is swallowed. The array is allocated first,
                // so entries not reached keep 0 and the load continues.
                try
                {
                    recordReports_ = java.util.JTool.MakeArray<long[][][]>(REPORTTERM_END, REPORTTYPE_END, REPORT_END);
                    for (int i = 0; i < this.recordReports_.Length; ++i)
                    {
                        for (int j = 0; j < this.recordReports_[i].Length; ++j)
                        {
                            for (int k = 0; k < this.recordReports_[i][j].Length; ++k)
                            {
                                this.recordReports_[i][j][k] = StreamUtil.ReadLong(bi);
                            }
                        }

                    }
                }
                catch (System.Exception)
                {

                }
                bi.Close();




                point = 11;

                //　チップ



                bi = new java.io.ByteArrayInputStream(this.save_.bins[4]);

                // Reads chip models with the same null-slot skipping as SaveGame, with no count in
                // the bin.
                for (int i = 0; i < chipModels_.Length; i++)
                {
                    if (chipModels_[i] != null)
                    {
                        chipModels_[i].Deserialize(bi);
                    }
                }

                bi.Close();


                point = 12;

                // サーキット

                bi = new java.io.ByteArrayInputStream(this.save_.bins[8]);

                // Reads the saved count but deserializes only indices below the current array
                // length. Any surplus records stay unread in the stream, which is closed right
                // after.
                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.circuitData_.Length)
                    {
                        this.circuitData_[i].Deserialize(bi);
                    }
                }
                bi.Close();

                point = 13;

                // 大会

                bi = new java.io.ByteArrayInputStream(this.save_.bins[9]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.entryData_.Length)
                    {
                        this.entryData_[i].Deserialize(bi);
                    }
                }
                bi.Close();


                point = 14;
                // スポンサー

                bi = new java.io.ByteArrayInputStream(this.save_.bins[10]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.sponsorData_.Length)
                    {
                        this.sponsorData_[i].Deserialize(bi);
                    }
                }
                bi.Close();



                point = 15;


                bi = new java.io.ByteArrayInputStream(this.save_.bins[20]);

                // Rebuilt from scratch, so sponsor ids from earlier play do not carry over into
                // the loaded game.
                this.sponsors_ = new java.util.Vector();

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    int sponsorId = StreamUtil.ReadInt(bi);

                    sponsors_.AddElement(new Integer(sponsorId));
                }
                bi.Close();

                point = 16;
                // チーム

                bi = new java.io.ByteArrayInputStream(this.save_.bins[6]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.teamData_.Length)
                    {
                        this.teamData_[i].Deserialize(bi);
                    }
                }
                bi.Close();

                point = 17;

                // グループ

                bi = new java.io.ByteArrayInputStream(this.save_.bins[7]);

                count = StreamUtil.ReadByte(bi);

                // Unlike the fixed arrays, groups_ is sized by the saved count, and each Group is
                // constructed with its index before reading.
                this.groups_ = new Group[count];
                for (int i = 0; i < this.groups_.Length; ++i)
                {
                    this.groups_[i] = new Group(i);
                    this.groups_[i].Deserialize(bi);
                }
                bi.Close();

                point = 18;


                // 車1

                bi = new java.io.ByteArrayInputStream(this.save_.bins[11]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.carData_.Length)
                    {
                        this.carData_[i].Deserialize(bi);
                    }
                }
                bi.Close();

                point = 19;

                // 車2

                bi = new java.io.ByteArrayInputStream(this.save_.bins[12]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.driveData_.Length)
                    {
                        this.driveData_[i].Deserialize(bi);
                    }
                }
                bi.Close();


                point = 20;

                // アイテム

                bi = new java.io.ByteArrayInputStream(this.save_.bins[13]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.itemData_.Length)
                    {
                        this.itemData_[i].Deserialize(bi);
                    }
                }
                bi.Close();

                point = 21;

                // トレーニング

                bi = new java.io.ByteArrayInputStream(this.save_.bins[17]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.trainingData_.Length)
                    {
                        this.trainingData_[i].Deserialize(bi);
                    }
                }
                bi.Close();

                point = 22;

                // パーツカテゴリ

                bi = new java.io.ByteArrayInputStream(this.save_.bins[19]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.partsTypeData_.Length)
                    {
                        this.partsTypeData_[i].Deserialize(bi);
                    }
                }
                bi.Close();

                point = 23;

                // パーツ

                bi = new java.io.ByteArrayInputStream(this.save_.bins[14]);

                count = StreamUtil.ReadByte(bi);

                for (int i = 0; i < count; ++i)
                {
                    if (i < this.partsData_.Length)
                    {
                        this.partsData_[i].Deserialize(bi);
                    }
                }
                bi.Close();

                point = 24;

                // ガレージ

                bi = new java.io.ByteArrayInputStream(this.save_.bins[16]);

                count = StreamUtil.ReadByte(bi);

                // The garage is sized by the saved count; slots whose flag is false stay null.
                this.garage_ = new Car[count];
                for (int i = 0; i < this.garage_.Length; ++i)
                {
                    bool hasCar = StreamUtil.ReadBoolean(bi);

                    if (hasCar)
                    {
                        this.garage_[i] = new Car(0);
                        this.garage_[i].Deserialize(bi);
                    }
                }
                bi.Close();

                point = 25;

                // チェック script  work

                this.InitCheckScriptData();

                // InitCheckScriptData above rebuilt the groups from loaded timing_ values and set
                // the indices to group lengths; the saved wait value and indices now replace them.
                // Exactly TIMING_END ints are read.
                bi = new java.io.ByteArrayInputStream(this.save_.bins[21]);
                this.checkScriptWait_ = StreamUtil.ReadInt(bi);
                for (int i = 0; i < checkScriptIndex_.Length; i++)
                {
                    this.checkScriptIndex_[i] = StreamUtil.ReadInt(bi);
                }
                bi.Close();


                point = 26;

                // This second pass runs only after every bin has been read.
                for (int i = 0; i < groups_.Length; i++)
                {
                    groups_[i].Deserialize2();
                }

                point = 27;


                // 資金繰り

                if (Config.DEBUG)
                {
                    // Debug builds only: counts sponsors in state 1 or 2, and if there are at most
                    // two, clears bonusGet_ on every sponsor. Example: one sponsor in state 2
                    // gives a count of 1, so all flags are cleared.
                    count = 0;
                    for (int i = 0; i < this.sponsorData_.Length; ++i)
                    {
                        if (this.sponsorData_[i].state_ == 1 || this.sponsorData_[i].state_ == 2)
                        {
                            ++count;
                        }
                    }

                    if (count <= 2)
                    {
                        for (int i = 0; i < this.sponsorData_.Length; ++i)
                        {
                            if (this.sponsorData_[i].bonusGet_) { this.sponsorData_[i].bonusGet_ = false; }
                        }
                    }
                }

                // Repeats the team assignment from NewData, now using the loaded racers_ rows, so
                // each character's team_ matches the loaded entries.
                for (int i = 0; i < this.entryData_.Length; ++i)
                {
                    for (int j = 0; j < this.entryData_[i].racers_.Length; ++j)
                    {
                        int chara = this.entryData_[i].racers_[j][2];

                        if (chara != -1)
                        {
                            characters_[chara].team_ = this.entryData_[i].racers_[j][0];
                        }
                    }
                }
                point = 28;



                // For groups whose mecWork_ is MECWORK_DEVPARTS and whose car is in state 1, moves
                // that car to state 2 through ChangeState.
                for (int i = 0; i < this.groups_.Length; ++i)
                {
                    Group g = this.groups_[i];

                    if (g.mecWork_ == Group.MECWORK_DEVPARTS)
                    {
                        if (g.car_ != null)
                        {
                            if (g.car_.state_ == 1)
                            {
                                g.car_.ChangeState(2);
                            }
                        }
                    }
                }

                point = 29;




                // When USEBANHAO is set, string entry 0 is passed through GetChangeToStr and int
                // entry 10 is set to 0.
                if (Assets.Scripts.data.MonkeyForBanhao.USEBANHAO)
                {
                    this.save_.strs[0] = Assets.Scripts.data.MonkeyGaojiChange.GetChangeToStr(save_.strs[0]);
                    this.save_.ints[10] = 0;
                }





            }
            catch (System.Exception e)
            {
                // Logs the last reached point only in debug builds, then rethrows; the finally
                // block still closes the stream and the store.
                if (Config.DEBUG)
                {
                    Log.Info("load err=" + point, null);
                }
                throw e;
            }
            finally
            {
                if (bi != null)
                {
                    bi.Close();
                    bi = null;
                }
                if (rms != null)
                {
                    rms.CloseRecordStore();
                    rms = null;
                }
            }

            // Runs only when the load succeeded. Every bin is emptied afterwards, so save_ keeps
            // no serialized data until SaveGame fills the bins again.
            this.objects_.RemoveAllElements();


            for (int i = 0; i < save_.bins.Length; i++)
            {
                save_.bins[i] = new byte[0];
            }

            // Linear filtering is turned on only when the saved quality equals QUALITY_HIGH.
            canvas_.SetLinearFilterEnable((save_.ints[SAVEI_QUALITY] == QUALITY_HIGH));


        }


        // 画面をつくる


        public void DrawWindow(Graphics g, int width, int height, int offsetY, string title)
        {
            // Centres the title on x = 120.
            DrawWindow(g, width, height, offsetY, title, 120);
        }
        /// <summary>
        /// Draws a dialog centred on the screen, moved down by offsetY, with a header bar and a title
        /// whose horizontal centre is center. For example, a 240-wide screen and width 200 give a
        /// left edge at 20.
        /// </summary>
        public void DrawWindow(Graphics g, int width, int height, int offsetY, string title, int center)
        {
            // A title containing a space has the part before the last space translated on its own,
            // while the rest, starting at that space, is kept as is. Example: "Race 3" whose
            // "Race" translates to "X" becomes "X 3"; if the prefix is unchanged, the title stays
            // as is.
            title = Language.TranslateSoftLabel(title);
            int lastSpace = title.LastIndexOf(' ');
            if (lastSpace != -1)
            {
                string prefix = java.lang.StringEx.SubstringJ(title, 0, lastSpace);
                // The prefix is logged only when the title contains this particular literal.
                if (title.IndexOf("投資計画書") != -1)
                { Log.Info(prefix, null); }

                string translated = Language.TranslateText(prefix, true);
                if (prefix != translated)
                {
                    title = translated + java.lang.StringEx.SubstringJ(title, lastSpace);
                }
            }
            Font font = g.GetFont(null);

            int screenWidth = cfg.MyConfig.SCREEN_WIDTH;
            int screenHeight = cfg.MyConfig.SCREEN_HEIGHT;

            int left = screenWidth / 2 - width / 2;
            // Example: a screen height of 320, a height of 100 and an offsetY of 10 give a top of
            // 160 - 50 + 10 = 120.
            int top = screenHeight / 2 - height / 2 + offsetY;
            g.SetColor(Graphics.GetColorOfRGB(28, 28, 28));
            // The dark outer frame sits one pixel left of and two pixels above the filled body.
            g.DrawRect(left - 1, top - 2, (width + 1), (height + 2));
            g.SetColor(Graphics.GetColorOfRGB(245, 245, 245));
            g.FillRect(left, top - 1, width, height);
            g.SetColor(Graphics.GetColorOfRGB(57, 57, 57));
            // The header bar is 17 pixels tall; the right shadow below starts at top + 18 to leave
            // it clear.
            g.DrawRect(left, top - 1, (width - 1), 17);
            // The header image spans width - 2 pixels, starting one pixel inside the left edge.
            this.DrawSeb(g, left + 1, top, this.resCom_.seb[6], this.resCom_.img, 0, 1000, 1000, width - 2, -1/*clp*/);
            g.SetColor(Graphics.GetColorOfRGB(222, 222, 222));
            // Light one-pixel lines along the bottom edge and down the right edge below the header
            // bar.
            g.FillRect(left + 1, top - 1 + height, width - 1, 1);
            g.FillRect(left + width - 1, top + 18, 1, height - 18 - 1);

            g.SetColor(Graphics.GetColorOfRGB(245, 255, 241));
            // The baseline works out to top + 2, just inside the header bar; the title is centred
            // on center, not on the window.
            g.DrawString(title, center - font.StringWidth(title) / 2, screenHeight / 2 - height / 2 - 1 + offsetY + 3);
        }


        // 外ワクを書かない変形。

        public void DrawBox(Graphics g, int x1, int y1, int x2, int y2)
        {
            // Uses frames 0 to 3 for the corners.
            DrawBox(g, x1, y1, x2, y2, 0);
        }

        /// <summary>
        /// Fills and outlines the box from (x1, y1) to (x2, y2), then stamps corner
        /// frames. head picks the first of four consecutive frames, used clockwise from top-left.
        /// </summary>
        public void DrawBox(Graphics g, int x1, int y1, int x2, int y2, int head)
        {

            // x2 and y2 must be larger than x1 and y1, or the width and height go
            // negative.
            int width = x2 - x1;
            int height = y2 - y1;
            g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
            // The fill covers x1 up to x2 - 1. Example: x1 10 and x2 50 give a width of 40, and
            // the outer outline, drawn with width 39, covers x 10 to 49. The second outline is
            // inset by one pixel on each side.
            g.FillRect(x1, y1, width, height);
            g.SetColor(Graphics.GetColorOfRGB(204, 204, 204));
            g.DrawRect(x1, y1, width - 1, height - 1);
            g.SetColor(Graphics.GetColorOfRGB(153, 153, 153));
            g.DrawRect(x1 + 1, y1 + 1, (width - 2) - 1, (height - 2) - 1);
            // エッジを書き入れます

            this.resCom_.seb[2].DrawFrame(g, x1, y1, this.resCom_.img, head + 0, -1/*clp*/);
            this.resCom_.seb[2].DrawFrame(g, x2, y1, this.resCom_.img, head + 1, -1/*clp*/);
            // Corner frames are placed at the given corner points, so the right and bottom ones
            // sit at x2 and y2, one pixel past the filled area.
            this.resCom_.seb[2].DrawFrame(g, x2, y2, this.resCom_.img, head + 2, -1/*clp*/);
            this.resCom_.seb[2].DrawFrame(g, x1, y2, this.resCom_.img, head + 3, -1/*clp*/);
        }


        /// <summary>
        /// Outlines a rounded rectangle: each straight edge is shortened by r at both ends, and
        /// four 90-degree arcs fill the corners inside 2r-sided squares (90 to 180 top-left, 180 to
        /// 270 bottom-left, 0 to 90 top-right, 270 to 360 bottom-right). Example: x 0, w 40 and r 5
        /// give a top edge from 5 to 35, with the arcs in 10×10 squares. r must not exceed half of
        /// w or h, or the edges run backwards.
        /// </summary>
        public void DrawArcRect(Graphics g, int x, int y, int w, int h, int r)
        {
            g.DrawLine(x, y + r, x, y + h - r, 1);
            g.DrawLine(x + w, y + r, x + w, y + h - r, 1);
            g.DrawLine(x + r, y, x + w - r, y, 1);
            g.DrawLine(x + r, y + h, x + w - r, y + h, 1);

            g.DrawArc(x, y, r * 2, r * 2, 90, 90, 1);
            g.DrawArc(x, y + h - r * 2, r * 2, r * 2, 180, 90, 1);
            g.DrawArc(x + w - r * 2, y, r * 2, r * 2, 0, 90, 1);
            g.DrawArc(x + w - r * 2, y + h - r * 2, r * 2, r * 2, 270, 90, 1);
        }
    }
}
