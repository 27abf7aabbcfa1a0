using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using bririlin.unity.io;
using bririlin.unity.util;
using java.io;
using java.util;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The Java layer, StreamUtil, Property, RecordStore and JarInflater.
	/// </summary>
	[Collection("game")]
	public class JavaUtilIoTests
	{
		[Fact]
		public void StreamUtilIsBigEndianAndRoundTrips()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, 0x01020304);
			StreamUtil.WriteShort(os, -2);
			StreamUtil.WriteByte(os, -100);
			StreamUtil.WriteLong(os, long.MinValue + 5);
			StreamUtil.WriteBoolean(os, true);
			StreamUtil.WriteString(os, "チーム A");
			os.Close();
			os.Close();
			byte[] b = os.ToByteArray();
			Assert.Equal(new byte[] { 1, 2, 3, 4, 0xFF, 0xFE, 0x9C }, b[..7]);

			ByteArrayInputStream bi = new ByteArrayInputStream(b);
			Assert.Equal(0x01020304, StreamUtil.ReadInt(bi));
			Assert.Equal(-2, StreamUtil.ReadShort(bi));
			Assert.Equal(-100, StreamUtil.ReadByte(bi));
			Assert.Equal(long.MinValue + 5, StreamUtil.ReadLong(bi));
			Assert.True(StreamUtil.ReadBoolean(bi));
			Assert.Equal("チーム A", StreamUtil.ReadString(bi));
			Assert.Empty(StreamUtil.Read(bi));
			Assert.Throws<EndOfStreamException>(() => StreamUtil.ReadInt(bi));
		}

		[Fact]
		public void PropertyRoundTripsAndKeepsDefaults()
		{
			Property[] defP = { new Property(null, new int[0], null, null, null) };
			int[] defI = { 7, 8, 9 };
			string[] defS = { "a", null };
			byte[][] defB = { new byte[0], null };
			Property p = new Property(defP, defI, new long[] { 1 }, defS, defB);
			p.ints[0] = 70;
			p.pros[0].ints = new int[] { 5, 6, 7, 8 };
			p.lngs[0] = -3L;
			p.strs[1] = "名前";
			p.bins[1] = new byte[] { 1, 2 };
			// the defaults are copied, not shared
			Assert.Equal(7, defI[0]);
			Assert.Empty(defP[0].ints);

			byte[] rec = new byte[4096];
			p.ToByteArray().CopyTo(rec, 0);
			Property q = new Property(defP, defI, new long[] { 1 }, defS, defB);
			q.Load(rec);
			Assert.Equal(new[] { 70, 8, 9 }, q.ints);
			Assert.Equal(new[] { 5, 6, 7, 8 }, q.pros[0].ints);
			Assert.Equal(new[] { -3L }, q.lngs);
			Assert.Equal(new[] { "a", "名前" }, q.strs);
			Assert.Equal(new byte[] { 1, 2 }, q.bins[1]);

			// a zero-filled record leaves every default
			Property z = new Property(defP, defI, null, defS, defB);
			z.Load(new byte[4096]);
			Assert.Equal(defI, z.ints);
			Assert.Equal(defS, z.strs);
			Assert.Null(z.bins[1]);

			// data with fewer entries keeps the defaults after them
			Property shortP = new Property(null, new[] { 1 }, null, null, null);
			Property longP = new Property(null, defI, null, null, null);
			longP.Load(shortP.ToByteArray());
			Assert.Equal(new[] { 1, 8, 9 }, longP.ints);

			Assert.ThrowsAny<Exception>(() => longP.Load(new byte[] { 0x7F, 0, 0, 0 }));
		}

		[Fact]
		public void RecordStorePersistsAcrossInstances()
		{
			string dir = Path.Combine(Path.GetTempPath(), "h1rs_" + Guid.NewGuid().ToString("N"));
			string old = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			try
			{
				Assert.ThrowsAny<Exception>(() => RecordStore.ReadRecord(0, 0));
				RecordStore.CreateRecordStore();
				RecordStore rs = RecordStore.OpenRecordStore(0);
				rs.AddRecord(4096);
				rs.AddRecord(10);
				rs.AddRecord(10);
				rs.WriteRecord(1, new byte[] { 9, 8, 7 });
				rs.CloseRecordStore();

				Assert.Equal(new byte[] { 9, 8, 7 }, RecordStore.ReadRecord(0, 1));
				Assert.Equal(new byte[4096], RecordStore.OpenRecordStore(0).ReadRecord(0));
				RecordStore again = RecordStore.OpenRecordStore(0);
				Assert.Equal(3, again.GetNumRecords());
				again.RemoveLastRecord();
				Assert.Equal(2, RecordStore.OpenRecordStore(0).GetNumRecords());
				again.RemoveAllRecord();
				Assert.Equal(0, again.GetNumRecords());
			}
			finally
			{
				Environment.SetEnvironmentVariable("GAME_DATA_DIR", old);
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void JarInflaterReadsZipEntries()
		{
			MemoryStream ms = new MemoryStream();
			using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
			{
				using (StreamWriter w = new StreamWriter(zip.CreateEntry("teams.txt").Open(), new UTF8Encoding(false)))
				{
					w.Write("0\t赤\n1\t\n");
				}
			}
			JarInflater jar = new JarInflater(ms.ToArray());
			Assert.Null(jar.GetData("none.txt"));
			Assert.Null(jar.GetInputStream("none.txt"));
			Assert.Equal(Encoding.UTF8.GetBytes("0\t赤\n1\t\n"), StreamUtil.Read(jar.GetInputStream("teams.txt")));
			// one record per line; the final line break adds none, an empty last column stays
			string[] lines = StringUtil.LoadStringArray(jar, "teams.txt");
			Assert.Equal(new[] { "0\t赤", "1\t" }, lines);
			Assert.Equal(new[] { "1", "" }, StringUtil.Split(lines[1], "\t"));
			Assert.Empty(StringUtil.Split("", ","));
			jar.Close();
		}

		[Fact]
		public void VectorEditsInJavaOrder()
		{
			Vector v = new Vector();
			v.AddElement("b");
			v.AddElement("d");
			v.InsertElementAt("a", 0);
			v.InsertElementAt("c", 2);
			Assert.Equal("a", v.FirstElement());
			Assert.Equal("d", v.LastElement());
			v.SetElementAt("C", 2);
			v.RemoveElementAt(1);
			Assert.Equal(3, v.Size());
			Assert.Equal(new object[] { "a", "C", "d" }, new[] { v.ElementAt(0), v.ElementAt(1), v.ElementAt(2) });
			v.RemoveAllElements();
			Assert.Equal(0, v.Size());
		}

		[Fact]
		public void JRandomFollowsJavaRandom()
		{
			// new java.util.Random(42): -1170105035, 234785527
			JRandom r = new JRandom(0);
			r.SetSeed(42);
			Assert.Equal(-1170105035, r.NextInt());
			Assert.Equal(234785527, r.NextInt());
		}
	}
}
