/*
 * Collects helpers for one partial AppData class: screen drawing (a send-screen, outlined sprites,
 * menu commands, speech-bubble windows), save-value updates, coordinate conversions, byte-array
 * packing and simple searches. Many methods write into a shared field (crossPointTmp_,
 * rotatePoint_tmp, commandArea_, touchCommand_) and return that same array, so a caller must copy
 * the values before the next call of that method. The touch helpers keep static state:
 * SetTouchCommand and AddTouchCommandMargin prepare values that the next DrawCommand call reads,
 * and it resets the margin flag and enableTouchMargin.
 */
using System;
using java.util;
using bririlin.common.cfg;
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.io;
using bririlin.unity.form;
using surface;
using cfg;
using form;
using data;
using game;
using bririlin.unity.graph;
using java.lang;
using java.io;
using bririlin.unity.surface;

namespace main{
	
	public partial class AppData {

		/// <summary>
		/// Draws one frame of the send screen and advances sendState_. With err set, an error box
		/// and a second box are outlined, and the prompt moves down from y 106 to 186 to sit in the
		/// lower box. In state 0 an OK key pulse switches to state 1. State 1 only shows two status
		/// lines, so something else must leave it.
		/// </summary>
		void Draw(string err, bool copy) {
			string str;
			Canvas canvas = Canvas.GetInstance();
			Graphics g = canvas.BeginPaint();
			Font font = g.GetFont(null);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 64));
			g.FillRect(0, 0, MyConfig.SCREEN_WIDTH, MyConfig.SCREEN_HEIGHT);
			if( err != null ) {
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawRect(1, 1, 237, 147);
				g.DrawRect(1, 150, 237, 88);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString("【エラー情報】", 120, 5, 2);
				TextLayout.Draw(g, err, 5, 20, 230, 100, Graphics.GetColorOfRGB(255, 255, 255), 2, 0);
				if(copy) {
					g.SetColor(Graphics.GetColorOfRGB(0, 255, 255));
					g.DrawString("[＊]キーでコピー出来ます", 120, 133, 2);
				}
			}
			int y = 106;
			if(err != null) {
				y = 186;
			}
			if (sendState_ == 0) {
				// 通常
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				str = "決定キーを押すと送信を開始します。";
				// Centres the text on x 120 by moving left by half its width.
				g.DrawString(str, 120 - font.StringWidth(str) / 2, y);

				if (canvas.CheckKeyPulse(Key.OK)) {
					sendState_ = 1;
				}
			}
			else if (sendState_ == 1) {
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				str = "セーブデータの送信中...";
				g.DrawString(str, 120 - font.StringWidth(str) / 2, y);

				str = "電源キーを押さないでください。";
				g.DrawString(str, 120 - font.StringWidth(str) / 2, y + 16);
			}
			// Ends the paint that BeginPaint opened above; every path reaches this call.
			canvas.EndPaint();
		}

		/// <summary>
		/// Parameters are appended with '&amp;', so url should already carry a query part. The date
		/// is wrapped in parentheses.
		/// </summary>
		void Post(string url, string file, string index, string date, byte[] data) {
			Http.Connect(url + "&file=" + file + "&index=" + index + "&date=(" + date + ")", data, true);
		}

		/// <summary>
		/// Moves both points into top view and pairs the x of one with the y of the other to get a
		/// corner of the rectangle they span, then maps it back to isometric. With side true the
		/// corner is (x of point 2, y of point 1); otherwise it is (x of point 1, y of point 2).
		/// </summary>
		public int[] GetCrossPoint(int x1, int y1, int x2, int y2, bool side) {
			int a = TransormTopViewX(x1, y1);
			int b = TransormTopViewY(x1, y1);
			int c = TransormTopViewX(x2, y2);
			int d = TransormTopViewY(x2, y2);
			if (side) {
				crossPointTmp_[0] = TransormIsometricViewX(c, b);
				crossPointTmp_[1] = TransormIsometricViewY(c, b);
			}
			else {
				crossPointTmp_[0] = TransormIsometricViewX(a, d);
				crossPointTmp_[1] = TransormIsometricViewY(a, d);
			}
			return crossPointTmp_;
		}

		/// <summary>
		/// Gives both corners at once: row 0 matches side true of the overload above and row 1
		/// matches side false.
		/// </summary>
		public int[][] GetCrossPoint(int x1, int y1, int x2, int y2) {
			int a = TransormTopViewX(x1, y1);
			int b = TransormTopViewY(x1, y1);
			int c = TransormTopViewX(x2, y2);
			int d = TransormTopViewY(x2, y2);

			crossPoint2Tmp_[0][0] = TransormIsometricViewX(c, b);
			crossPoint2Tmp_[0][1] = TransormIsometricViewY(c, b);
			crossPoint2Tmp_[1][0] = TransormIsometricViewX(a, d);
			crossPoint2Tmp_[1][1] = TransormIsometricViewY(a, d);
			return crossPoint2Tmp_;
		}

		/// <summary>
		/// Adds seconds of the day to the day count times 86400. Example: DateToDays 413 and time
		/// 3600 give 35,686,800.
		/// </summary>
		public int DateToTime(int year, int month, int day, int time) {
			return DateToDays(year, month, day) * 24 * 60 * 60 + time;
		}

		/// <summary>
		/// Uses a calendar of 7-day weeks, 28-day months and 336-day years, and the third argument
		/// counts weeks. Example: (1, 2, 3) gives 336 + 56 + 21 = 413.
		/// </summary>
		public int DateToDays(int year, int month, int week) {
			return year * 336 + month * 28 + week * 7;
		}

		public long AddMoney(int add) {
			save_.lngs[0] = Clamp(save_.lngs[0] + add, long.MinValue, long.MaxValue);
			// The high score, with save_.strs[0] copied into sysSave_.strs[1], changes only while
			// save_.ints[11] is 0 and the new total beats the stored best.
			if(save_.ints[11] == 0 && save_.lngs[0] > GetMoneyHighScore()) {
				sysSave_.strs[1] = save_.strs[0];
				SetMoneyHighScore(save_.lngs[0]);
			}
			return save_.lngs[0];
		}

		public long SubMoney(int sub) {
			save_.lngs[0] = Clamp(save_.lngs[0] - sub, long.MinValue, long.MaxValue);
			return save_.lngs[0];
		}

		public int AddResearch(int add) {
			// Keeps research points within 0 to 999, so adding past 999 stops there and
			// subtracting below 0 stops at 0.
			save_.ints[22] = Clamp(save_.ints[22] + add, 0, 999);
			return save_.ints[22];
		}

		public long SubResearch(int sub) {
			save_.ints[22] = Clamp(save_.ints[22] - sub, 0, 999);
			return save_.ints[22];
		}

		/// <summary>
		/// Rotates by quarter turns: dir 1 maps (x, y) to (-y, x), 2 to (-x, -y), and any other
		/// value besides 0, 1 and 2 to (y, -x). Example: (3, 1) with dir 1 gives (-1, 3).
		/// </summary>
		public int[] RotatePoint(int x, int y, int dir) {
			if (dir == 0) {
				rotatePoint_tmp[0] = x;
				rotatePoint_tmp[1] = y;
			}
			else if (dir == 1) {
				rotatePoint_tmp[0] = -y;
				rotatePoint_tmp[1] = x;
			}
			else if (dir == 2) {
				rotatePoint_tmp[0] = -x;
				rotatePoint_tmp[1] = -y;
			}
			else {
				rotatePoint_tmp[0] = y;
				rotatePoint_tmp[1] = -x;
			}
			return rotatePoint_tmp;
		}

		/// <summary>
		/// Pops every menu SubForm (form id 5 with IsMenu true). It walks from the top index down,
		/// so popping an entry does not shift the indices still to visit. The result is always
		/// true.
		/// </summary>
		public bool RemoveAllMenuForms() {
			FormManager formManager = FormManager.GetInstance();
			int count = formManager.GetFormsNum();
			for (int i = count - 1; i >= 0; i--) {
				FormBase form = formManager.GetForm(i);
				if (form.GetId() == 5) {
					SubForm subForm = (SubForm)form;
					if (subForm.IsMenu()) {
						formManager.Pop(subForm);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Parses a comma-separated list of integers; for "4,5" the result is [4, 5].
		/// </summary>
		public static int[] GetIntArray(string src) {
			string[] items = StringUtil.Split(src, ",");
			int[] result = new int[items.Length];
			for (int i = 0; i < result.Length; i++) {
				result[i] = JInteger.ParseInt(items[i]);
			}
			return result;
		}

		/// <summary>
		/// Splits on '&amp;' first, then each part on ',', so "1,2&amp;3" gives [[1,2],[3]].
		/// </summary>
		public static int[][] GetInt2Array(string src) {
			string[] items = StringUtil.Split(src, "&");
			int[][] result = new int[items.Length][];
			for (int i = 0; i < result.Length; i++) {
				result[i] = AppData.GetIntArray(items[i]);
			}
			return result;
		}

		/// <summary>
		/// '@' is the outermost separator, so "1,2&amp;3@4" gives [[[1,2],[3]],[[4]]].
		/// </summary>
		public static int[][][] GetInt3Array(string src) {
			string[] items = StringUtil.Split(src, "@");
			int[][][] result = new int[items.Length][][];
			for (int i = 0; i < result.Length; i++) {
				result[i] = AppData.GetInt2Array(items[i]);
			}
			return result;
		}

		/// <summary>
		/// Writes the element count as an int, then one byte per flag (1 for true, 0 for false);
		/// the two SbyteArrayToBoolean methods read this layout.
		/// </summary>
		public byte[] BooleanToByteArray(bool[] bools) {
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, bools.Length);
			for (int i = 0; i < bools.Length; i++) {
				StreamUtil.WriteByte(os, (sbyte)(!bools[i] ? 0 : 1));
			}
			byte[] result = os.ToByteArray();
			os.Close();
			return result;
		}

		public bool[] SbyteArrayToBoolean(byte[] src) {
			return SbyteArrayToBoolean(src, -1);
		}

		/// <summary>
		/// A size of -1 takes the stored count. Otherwise the array has exactly size elements, and
		/// only min(stored, size) are read. Example: 5 stored with size 8 gives 5 read flags
		/// followed by 3 false ones.
		/// </summary>
		public bool[] SbyteArrayToBoolean(byte[] src, int size) {
			ByteArrayInputStream bais = new ByteArrayInputStream(src);
			int srcSize = StreamUtil.ReadInt(bais);
			if (size == -1) {
				size = srcSize;
			}
			bool[] result = new bool[size];
			for (int j = 0; j < srcSize && j < result.Length; j++) {
				result[j] = (StreamUtil.ReadByte(bais) == 1);
			}
			bais.Close();
			return result;
		}

		/// <summary>
		/// Same layout as BooleanToByteArray, but each element is a full int after the leading
		/// count.
		/// </summary>
		public byte[] IntToByteArray(int[] ints) {
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			StreamUtil.WriteInt(byteArrayOutputStream, ints.Length);
			for (int i = 0; i < ints.Length; i++) {
				StreamUtil.WriteInt(byteArrayOutputStream, ints[i]);
			}
			byte[] result = byteArrayOutputStream.ToByteArray();
			byteArrayOutputStream.Close();
			return result;
		}

		public int[] SbyteArrayToInt(byte[] src) {
			return SbyteArrayToInt(src, -1);
		}

		/// <summary>
		/// Same sizing rule as SbyteArrayToBoolean: extra slots stay 0 and surplus stored values go
		/// unread.
		/// </summary>
		public int[] SbyteArrayToInt(byte[] src, int size) {
			ByteArrayInputStream byteArrayInputStream = new ByteArrayInputStream(src);
			int srcSize = StreamUtil.ReadInt(byteArrayInputStream);
			if (size == -1) {
				size = srcSize;
			}
			int[] result = new int[size];
			for (int j = 0; j < srcSize && j < result.Length; j++) {
				result[j] = StreamUtil.ReadInt(byteArrayInputStream);
			}
			byteArrayInputStream.Close();
			return result;
		}

		/// <summary>
		/// Treats 20 frames as one second; 3 frames give 150 ms. Multiplying first keeps the result
		/// exact, since 1000 is divisible by 20.
		/// </summary>
		public int FrameToMilliSecond(int frame) {
			return 1000 * frame / 20;
		}

		/// <summary>
		/// Outlines several sprites drawn as one group. Their bounding rects, moved by each offset,
		/// are merged into one union that sizes the work images.
		/// </summary>
		public void DrawOutline(Graphics g, int x, int y, Seb[] seb, Image[][] images, int[] frame, int[][] offset, int lineWidth, int color) {
			int[] bounds = new int[4];
			JSystem.Arraycopy(seb[0].GetBoundingRect(), 0, bounds, 0, bounds.Length);
			bounds[0] += offset[0][0];
			bounds[1] += offset[0][1];
			bounds[2] += offset[0][0];
			bounds[3] += offset[0][1];
			for (int i = 1; i < seb.Length; i++) {
				int[] boundingRect = seb[i].GetBoundingRect();
				int left = boundingRect[0] + offset[i][0];
				int top = boundingRect[1] + offset[i][1];
				int right = boundingRect[2] + offset[i][0];
				int bottom = boundingRect[3] + offset[i][1];
				if (left < bounds[0]) {
					bounds[0] = left;
				}
				if (top < bounds[1]) {
					bounds[1] = top;
				}
				if (right > bounds[2]) {
					bounds[2] = right;
				}
				if (bottom > bounds[3]) {
					bounds[3] = bottom;
				}
			}
			// A border of lineWidth on every side leaves room for the shifted copies. Example:
			// union 10..50 wide with lineWidth 2 gives width 44.
			int width = bounds[2] - bounds[0] + lineWidth * 2;
			int height = bounds[3] - bounds[1] + lineWidth * 2;
			// The two cached work images are only replaced when too small in either dimension, and
			// both are always rebuilt together, so they keep the same size.
			if (imgOutline1_ != null && (imgOutline1_.GetWidth() < width || imgOutline1_.GetHeight() < height)) {
				graOutline1_.Dispose(false);
				graOutline1_ = null;
				imgOutline1_.Dispose();
				imgOutline1_ = null;
				graOutline2_.Dispose(false);
				graOutline2_ = null;
				imgOutline2_.Dispose();
				imgOutline2_ = null;
			}
			if (imgOutline1_ == null) {
				imgOutline1_ = Image.CreateImage(width, height, Image.Format.RGB24, Image.Filter.Default);
				graOutline1_ = imgOutline1_.GetGraphics();
				imgOutline2_ = Image.CreateImage(width, height, Image.Format.RGB24, Image.Filter.Default);
				graOutline2_ = imgOutline2_.GetGraphics();
			}
			graOutline1_.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			graOutline1_.FillRect(0f, 0f, (float)imgOutline1_.GetWidth(), (float)imgOutline1_.GetHeight());
			graOutline1_.SetRenderMode(0, 0, 0);
			// Draws each sprite at the eight positions of a 3x3 grid of lineWidth steps, skipping
			// the centre; their union reaches lineWidth beyond the sprite on all sides and forms
			// the outline shape.
			for (int j = 0; j < seb.Length; j++) {
				for (int k = 0; k < 3; k++) {
					for (int l = 0; l < 3; l++) {
						if (k != 1 || l != 1) {
							seb[j].DrawFrame(graOutline1_, l * lineWidth - bounds[0] + offset[j][0], k * lineWidth - bounds[1] + offset[j][1], images[j], frame[j], -1);
						}
					}
				}
			}
			graOutline1_.SetRenderMode(0, 255, 0);
			// Fills the second image with the outline colour and combines the shape image into it
			// using render mode 2.
			graOutline2_.SetColor(color);
			graOutline2_.FillRect(0f, 0f, (float)imgOutline2_.GetWidth(), (float)imgOutline2_.GetHeight());
			graOutline2_.SetRenderMode(2, 255, 255);
			graOutline2_.DrawImage(imgOutline1_, 0f, 0f, 0, 0, width, height);
			graOutline2_.SetRenderMode(0, 0, 0);
			// Draws the sprites at the centre position over the outline so the original art sits
			// inside its border.
			for (int m = 0; m < seb.Length; m++) {
				seb[m].DrawFrame(graOutline2_, lineWidth - bounds[0] + offset[m][0], lineWidth - bounds[1] + offset[m][1], images[m], frame[m], -1);
			}
			graOutline2_.SetRenderMode(0, 255, 0);
			// Black is then keyed out, so the pixels left black by the steps above are not drawn
			// to g.
			imgOutline2_.SetTransparentColor(Graphics.GetColorOfRGB(0, 0, 0));
			imgOutline2_.SetTransparentEnabled(true);
			// Moves the image back by the union's origin and the border so the sprite lands where
			// DrawFrame at (x, y) would put it.
			g.DrawImage(imgOutline2_, (float)(x + bounds[0] - lineWidth), (float)(y + bounds[1] - lineWidth), 0, 0, width, height);
		}

		/// <summary>
		/// Single-sprite form of the method above, using the sprite's own bounding rect and the
		/// same cached work images.
		/// </summary>
		public void DrawOutline(Graphics g, int x, int y, Seb seb, Image[] images, int frame, int lineWidth, int color) {
			int[] boundingRect = seb.GetBoundingRect();
			int width = boundingRect[2] - boundingRect[0] + lineWidth * 2;
			int height = boundingRect[3] - boundingRect[1] + lineWidth * 2;
			if (imgOutline1_ != null && (imgOutline1_.GetWidth() < width || imgOutline1_.GetHeight() < height)) {
				graOutline1_.Dispose(false);
				graOutline1_ = null;
				imgOutline1_.Dispose();
				imgOutline1_ = null;
				graOutline2_.Dispose(false);
				graOutline2_ = null;
				imgOutline2_.Dispose();
				imgOutline2_ = null;
			}
			if (imgOutline1_ == null) {
				imgOutline1_ = Image.CreateImage(width, height, Image.Format.RGB24, Image.Filter.Default);
				graOutline1_ = imgOutline1_.GetGraphics();
				imgOutline2_ = Image.CreateImage(width, height, Image.Format.RGB24, Image.Filter.Default);
				graOutline2_ = imgOutline2_.GetGraphics();
			}
			graOutline1_.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			graOutline1_.FillRect(0f, 0f, (float)imgOutline1_.GetWidth(), (float)imgOutline1_.GetHeight());
			graOutline1_.SetRenderMode(0, 0, 0);
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 3; j++) {
					if (i != 1 || j != 1) {
						seb.DrawFrame(graOutline1_, j * lineWidth - boundingRect[0], i * lineWidth - boundingRect[1], images, frame, -1);
					}
				}
			}
			graOutline1_.SetRenderMode(0, 255, 0);
			graOutline2_.SetColor(color);
			graOutline2_.FillRect(0f, 0f, (float)imgOutline2_.GetWidth(), (float)imgOutline2_.GetHeight());
			graOutline2_.SetRenderMode(2, 255, 255);
			graOutline2_.DrawImage(imgOutline1_, 0f, 0f, 0, 0, width, height);
			graOutline2_.SetRenderMode(0, 0, 0);
			seb.DrawFrame(graOutline2_, lineWidth - boundingRect[0], lineWidth - boundingRect[1], images, frame, -1);
			graOutline2_.SetRenderMode(0, 255, 0);
			imgOutline2_.SetTransparentColor(Graphics.GetColorOfRGB(0, 0, 0));
			imgOutline2_.SetTransparentEnabled(true);
			g.DrawImage(imgOutline2_, (float)(x + boundingRect[0] - lineWidth), (float)(y + boundingRect[1] - lineWidth), 0, 0, width, height);
		}

		/// <summary>
		/// Outlines a w by h region of img. Unlike the sprite forms, it creates its own two images
		/// on each call and disposes them at the end.
		/// </summary>
		public void DrawOutline(Graphics g, int x, int y, Image img, int u, int v, int w, int h, int lineWidth, int color) {
			Image image = Image.CreateImage(w + lineWidth * 2, h + lineWidth * 2, Image.Format.RGB24, Image.Filter.Default);
			Graphics graphics = image.GetGraphics();
			Image image2 = Image.CreateImage(image.GetWidth(), image.GetHeight(), Image.Format.RGB24, Image.Filter.Default);
			Graphics graphics2 = image2.GetGraphics();
			graphics.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			graphics.FillRect(0f, 0f, (float)image.GetWidth(), (float)image.GetHeight());
			graphics.SetRenderMode(0, 0, 0);
			for (int i = 0; i < 3; i++) {
				for (int j = 0; j < 3; j++) {
					if (i != 1 || j != 1) {
						graphics.DrawImage(img, (float)(j * lineWidth), (float)(i * lineWidth), u, v, w, h);
					}
				}
			}
			graphics.SetRenderMode(0, 255, 0);
			graphics2.SetColor(color);
			graphics2.FillRect(0f, 0f, (float)image2.GetWidth(), (float)image2.GetHeight());
			graphics2.SetRenderMode(2, 255, 255);
			graphics2.DrawImage(image, 0f, 0f);
			graphics2.SetRenderMode(0, 0, 0);
			graphics2.DrawImage(img, (float)lineWidth, (float)lineWidth, u, v, w, h);
			graphics2.SetRenderMode(0, 255, 0);
			image2.SetTransparentColor(Graphics.GetColorOfRGB(0, 0, 0));
			image2.SetTransparentEnabled(true);
			g.DrawImage(image2, (float)(x - lineWidth), (float)(y - lineWidth));
			graphics.Dispose(false);
			image.Dispose();
			graphics2.Dispose(false);
			image2.Dispose();
		}

		/// <summary>
		/// Returns an array indexed by id_, sized to the largest id_ plus one, with the element
		/// type chosen by id (0 to 6). Missing ids stay null, and with a duplicate id_ the later
		/// entry wins. An empty list gives an array of length 1.
		/// </summary>
		public BaseData[] AdjustDataList(BaseData[] list, int id) {
			int size = 0;
			for (int i = 0; i < list.Length; i++) {
				if (size < list[i].id_) {
					size = list[i].id_;
				}
			}
			size++;
			BaseData[] result = null;
			if (id == 0) {
				result = new Character[size];
			}
			if (id == 1) {
				result = new ChipModel[size];
			}
			if (id == 2) {
				result = new EventData[size];
			}
			if (id == 3) {
				result = new CircuitData[size];
			}
			if (id == 4) {
				result = new EntryData[size];
			}
			if (id == 5) {
				result = new SponsorData[size];
			}
			if (id == 6) {
				result = new TeamData[size];
			}
			for (int j = 0; j < list.Length; j++) {
				result[list[j].id_] = list[j];
			}
			return result;
		}

		/// <summary>
		/// Half-open interval test. When start is greater than end the range wraps past the end of
		/// the cycle, e.g. start 22, end 5: 23 and 3 are inside and 10 is outside.
		/// </summary>
		public static bool CheckTimeZone(int time, int start, int end) {
			if (start > end) {
				return (start <= time || time < end);
			}
			return (start <= time && time < end);
		}

		/// <summary>
		/// Does nothing when APPLI_TYPE is 1. Otherwise it changes sysSave_.ints[1] with
		/// BitUtil.Off, zeroes sysSave_.ints[2] and empties record store 1.
		/// </summary>
		public void ResourceReDownload() {
			if (Config.APPLI_TYPE == 1) {
				return;
			}
			sysSave_.ints[1] = BitUtil.Off(sysSave_.ints[1], 1);
			sysSave_.ints[2] = 0;
			RecordStore recordStore = null;
			try {
				recordStore = RecordStore.OpenRecordStore(1);
				recordStore.RemoveAllRecord();
			}
			finally {
				// Errors from closing are swallowed so SaveSystem still runs. SaveSystem runs even
				// if opening or clearing fails, and that error still propagates afterwards.
				if (recordStore != null) {
					try {
						recordStore.CloseRecordStore();
					}
					catch (System.Exception) {
					}
				}
				recordStore = null;
				SaveSystem();
			}
		}

		/// <summary>
		/// Linear search that returns the index of the first match, or -1 when the key is absent or
		/// the array is null.
		/// </summary>
		public static int SearchInteger(int[] array, int key) {
			if (array == null) {
				return -1;
			}
			for (int i = 0; i < array.Length; i++) {
				if (array[i] == key) {
					return i;
				}
			}
			return -1;
		}

		public Human SearchHuman(int chara) {
			return SearchHuman(chara, allHumans_);
		}

		public Human SearchHuman(int chara, Vector humans) {
			int index = SearchHumanIndex(chara, humans);
			if (index == -1) {
				return null;
			}
			return (Human)humans.ElementAt(index);
		}

		public int SearchHumanIndex(int chara) {
			return SearchHumanIndex(chara, allHumans_);
		}

		/// <summary>
		/// Matches only humans whose type_ is 0; others with the same character index are skipped.
		/// </summary>
		public int SearchHumanIndex(int chara, Vector humans) {
			for (int i = 0; i < humans.Size(); i++) {
				Human human = (Human)humans.ElementAt(i);
				if (human.type_ == 0 && human.characterIndex_ == chara) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Looks only in humans_[1] and compares cars by reference, returning the first match or
		/// null.
		/// </summary>
		public Human SearchCar(Car car) {
			for (int i = 0; i < humans_[1].Size(); i++) {
				Human human = (Human)humans_[1].ElementAt(i);
				if (human.car_ == car) {
					return human;
				}
			}
			return null;
		}

		/// <summary>
		/// Compares by reference and returns -1 for a null car or one not in the garage.
		/// </summary>
		public int SearchGarage(Car car) {
			if (car == null) {
				return -1;
			}
			for (int i = 0; i < garage_.Length; i++) {
				if (garage_[i] == car) {
					return i;
				}
			}
			return -1;
		}

		public static int[] GetTouchCommandClick() {
			return AppData.SetTouchCommand(4, -1, -1);
		}

		/// <summary>
		/// Uses the fixed valType 131072. DrawCommand ORs valType with val, so the two must not
		/// share bits.
		/// </summary>
		public static int[] GetTouchCommandDLGSelect(int val) {
			return AppData.SetTouchCommand(3, 131072, val);
		}

		public static int[] GetTouchCommandDLGSelect(int valType, int val) {
			return AppData.SetTouchCommand(3, valType, val);
		}

		/// <summary>
		/// Writes into the shared static touchCommand_, which the next DrawCommand call reads to
		/// choose the touch region type.
		/// </summary>
		public static int[] SetTouchCommand(int touchType, int valType, int val) {
			AppData.touchCommand_[0] = touchType;
			AppData.touchCommand_[1] = valType;
			AppData.touchCommand_[2] = val;
			return AppData.touchCommand_;
		}

		/// <summary>
		/// One-shot margins: the next DrawCommand uses them and then clears useMarginFlag_.
		/// </summary>
		public static void AddTouchCommandMargin(int top, int bottom, int left, int right) {
			AppData.useMarginFlag_ = true;
			AppData.comMargin_[0] = top;
			AppData.comMargin_[1] = bottom;
			AppData.comMargin_[2] = left;
			AppData.comMargin_[3] = right;
		}

		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame) {
			return DrawCommand(g, str, x, y, anchor, active, margin, cursor, form, frame, COLOR_COMMAND_TEXT);
		}

		/// <summary>
		/// Draws a command label and returns its highlight box in the shared commandArea_. The box
		/// adds margin plus 4 px on each side and 2 px above and below the text. Example: text 40
		/// by 12 with margin 2 gives a 52 by 16 box.
		/// </summary>
		public int[] DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, FormBase form, int frame, int selectTextColor) {
			Font font = g.GetFont(null);
			int textW = font.StringWidth(str);
			int height = font.GetHeight();
			int[] anchorPosition = Graphics.GetAnchorPosition(x, y, textW, height, anchor);
			int color = g.GetColor();
			int boxX = anchorPosition[0] - margin + -4;
			int boxY = anchorPosition[1] - 1 + -1;
			int boxW = textW + margin * 2 + 8;
			int boxH = height + 2 + 2;
			commandArea_[0] = boxX;
			commandArea_[1] = boxY;
			commandArea_[2] = boxW;
			commandArea_[3] = boxH;
			// The touch rect is the text plus margin, widened by 16 px on each side and 8 px top
			// and bottom while enableTouchMargin is set; the example above gives 44 by 14, or 76
			// by 30 with the extra.
			int touchX = anchorPosition[0] - margin;
			int touchY = anchorPosition[1] - 1;
			int touchW = textW + margin * 2;
			int touchH = height + 2;
			if (AppData.enableTouchMargin) {
				touchX += -16;
				touchY += -8;
				touchW += 32;
				touchH += 16;
			}
			if (AppData.useMarginFlag_) {
				AppData.useMarginFlag_ = false;
				// Left and top margins move the origin and widen the area, right and bottom only
				// widen it. Width and height are clamped at 0 after each step, so negative margins
				// cannot invert the rect.
				touchX -= AppData.comMargin_[2];
				touchW += AppData.comMargin_[2];
				if (touchW < 0) {
					touchW = 0;
				}
				touchW += AppData.comMargin_[3];
				if (touchW < 0) {
					touchW = 0;
				}
				touchY -= AppData.comMargin_[0];
				touchH += AppData.comMargin_[0];
				if (touchH < 0) {
					touchH = 0;
				}
				touchH += AppData.comMargin_[1];
				if (touchH < 0) {
					touchH = 0;
				}
			}
			// Only the top form shows a highlight. A grey current colour is kept, so disabled
			// commands stay grey even when selected.
			if (active && IsTopForm(form)) {
				g.SetColor(AppData.COLOR_COMMAND_BG);
				g.FillRect(boxX, boxY, boxW, boxH);
				if (color != Graphics.GetColorOfRGB(128, 128, 128)) {
					color = selectTextColor;
				}
			}
			// Touch areas are registered only for a top-level SubForm. Type 3 sends valType OR
			// val, and without the built-in enlargement it passes a TouchOption margin.
			if (IsTopForm(form) && form is SubForm) {
				if (AppData.touchCommand_[0] == 3) {
					if (AppData.enableTouchMargin) {
						GameView.AddTouch(g, 3, touchX, touchY, touchW, touchH, AppData.touchCommand_[1] | AppData.touchCommand_[2]);
					}
					else {
						GameView.AddTouch(g, 3, touchX, touchY, touchW, touchH, AppData.touchCommand_[1] | AppData.touchCommand_[2], TouchOption.Create().Margin(8, 8, 4, 4));
					}
				}
				else if (AppData.touchCommand_[0] == 4) {
					GameView.AddTouch(g, 4, touchX, touchY, touchW, touchH);
				}
			}
			g.SetColor(color);
			g.DrawString(str, anchorPosition[0], anchorPosition[1]);
			if (cursor && IsTopForm(form)) {
				resCom_.DrawSeb(g, anchorPosition[0] + textW + margin + 7, anchorPosition[1] + 6, 0, frame % resCom_.seb[0].GetMaxFrame());
			}
			// Resets enableTouchMargin, so setting it false affects only the next command drawn.
			AppData.enableTouchMargin = true;
			return AppData.commandArea_;
		}

		/// <summary>
		/// Fixed-width variant with no touch area. Anchor bit 2 or 4 moves the text to the middle
		/// or right of w, and bit 32 or 64 moves it down by half or all of the font height. The
		/// text is then drawn with that anchor so it lines up inside the box.
		/// </summary>
		public void DrawCommand(Graphics g, string str, int x, int y, int w, int anchor, bool active, bool cursor, FormBase form, int frame) {
			Font font = g.GetFont(null);
			int height = font.GetHeight();
			int textX = x;
			int textY = y;
			if ((anchor & 2) != 0) {
				textX += w / 2;
			}
			else if ((anchor & 4) != 0) {
				textX += w;
			}
			if ((anchor & 32) != 0) {
				textY += height / 2;
			}
			else if ((anchor & 64) != 0) {
				textY += height;
			}
			int color = g.GetColor();
			if (active) {
				g.SetColor(AppData.COLOR_COMMAND_BG);
				g.FillRect(x, y - 1, w, height + 2);
				if (color != Graphics.GetColorOfRGB(128, 128, 128)) {
					color = AppData.COLOR_COMMAND_TEXT;
				}
			}
			g.SetColor(color);
			g.DrawString(str, textX, textY, anchor);
			if (cursor && IsTopForm(form)) {
				resCom_.DrawSeb(g, x + w + 7, y + 6, 0, frame % resCom_.seb[0].GetMaxFrame());
			}
		}

		public int GetMainBGM() {
			return 3;
		}

		/// <summary>
		/// Adds the amount to the same [type][index] slot in every report set, not just one.
		/// </summary>
		public void AddReport(int type, int index, int add) {
			for (int i = 0; i < recordReports_.Length; i++) {
				recordReports_[i][type][index] += (long)add;
			}
		}

		public static void Gc() {
			JSystem.Gc();
		}

		/// <summary>
		/// In-place ascending bubble sort. Each pass carries the smallest remaining value from the
		/// end down to index i; an empty or one-element array is left alone.
		/// </summary>
		public static void Sort(int[] list) {
			for (int i = 0; i < list.Length - 1; i++) {
				for (int j = list.Length - 1; j > i; j--) {
					if (list[j - 1] > list[j]) {
						int swap = list[j];
						list[j] = list[j - 1];
						list[j - 1] = swap;
					}
				}
			}
		}

		public bool CheckNightTime() {
			return CheckNightTime(save_.ints[3]);
		}

		/// <summary>
		/// Time is in seconds of the day, and night runs from hour 21 through hour 4. Example:
		/// 75600 gives hour 21 (night) and 18000 gives hour 5 (day).
		/// </summary>
		public bool CheckNightTime(int time) {
			int hour = time / 3600;
			return hour < 5 || 21 <= hour;
		}

		/// <summary>
		/// Winding-number test. Each edge that crosses the point's row adds or subtracts 1 when it
		/// lies to the right of the point, and the point is inside when the total is not zero. The
		/// loop runs to Length so the last edge closes back to the first vertex.
		/// </summary>
		internal bool CheckPointInPolygon(int x, int y, int[][] aPoint) {
			int winding = 0;
			int[] prev = aPoint[0];
			bool prevRight = x <= prev[0];
			bool prevBelow = y <= prev[1];
			for (int i = 1; i < aPoint.Length + 1; i++) {
				int[] point = aPoint[i % aPoint.Length];
				bool right = x <= point[0];
				bool below = y <= point[1];
				if (prevBelow != below) {
					if (prevRight == right) {
						if (prevRight) {
							winding += (prevBelow ? -1 : 1);
						}
					}
					else if (x <= prev[0] + (point[0] - prev[0]) * (y - prev[1]) / (point[1] - prev[1])) {
						winding += (prevBelow ? -1 : 1);
					}
				}
				prev = point;
				prevRight = right;
				prevBelow = below;
			}
			return 0 != winding;
		}

		public void DrawFukidashiWindow(Graphics g, int x, int y, int width) {
			int boxW = width;
			// Rounds the width up to an even number and adds 4, so 21 becomes 26 and 20 becomes
			// 24, which keeps the two end caps symmetric about x.
			boxW += boxW % 2 + 4;
			resCom_.DrawSeb(g, x - boxW / 2, y, 31, 0);
			resCom_.DrawSeb(g, x + boxW / 2, y, 31, 1);
			int[] sprite = resCom_.seb[31].GetSprite(2, 0);
			// Tiles frame 2 of the sprite across the width and clips the last tile to what
			// remains. Sprite entries 1 to 7 supply the image index, source position, tile size
			// and draw offset.
			for (int i = 0; i < boxW;) {
				int tileW = sprite[4];
				if (i + tileW > boxW) {
					tileW = boxW - i;
				}
				g.DrawImage(resCom_.img[sprite[1]], x - boxW / 2 + i + sprite[6], y + sprite[7], sprite[2], sprite[3], tileW, sprite[5]);
				i += tileW;
			}
			// Frame 3 is drawn last at the centre, over the tiled middle.
			resCom_.DrawSeb(g, x, y, 31, 3);
		}

		/// <summary>
		/// Returns y unchanged when the id is not below FUKIDASHITEXT.Length. Motion 1 bobs up 1 px
		/// in 4-frame steps only for the first 16 frames, and motion 4 keeps bobbing; time 5 gives
		/// 5/4 % 2 = 1, so y - 1. Motions 2 and 3 move up or down by Graph.Easing.
		/// </summary>
		public int GetFukidashiY(int y, int fukidashiId, int time) {
			if (fukidashiId >= FUKIDASHITEXT.Length) {
				return y;
			}
			int motion = FUKIDASHIPARAM[fukidashiId][0];
			int result = y;
			if (motion == 1) {
				if (time < 16) {
					result = y - time / 4 % 2;
				}
			}
			else if (motion == 2) {
				result = y - Graph.Easing(0, 3, 3, time, 0);
			}
			else if (motion == 3) {
				result = y + Graph.Easing(0, 3, 3, time, 0);
			}
			else if (motion == 4) {
				result = y - time / 4 % 2;
			}
			return result;
		}
	}
}
