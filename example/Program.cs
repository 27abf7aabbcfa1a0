// The host example: does only the engine's part. It creates the start class, calls Start() once,
// then Update() once per frame, and between frames hands the commands it reads (from the file
// named on the command line, or stdin) to the engine's input stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using bririlin.unity.ui;
using UnityEngine;

namespace example
{
	/// <summary>
	/// Feeds the game its input and runs it the way the engine would: every non-blank line that is
	/// not a `//` comment, read from the file named in `args[0]` or from stdin, is queued in
	/// `HostInput` before `Start`. After that, `Update` runs once per frame until a quit command,
	/// `Application.Quit` or an empty queue. The host command handler prints the soft labels and
	/// drawn texts, or writes the last frame as a PNG through `WritePng`, `Chunk` and `Put`.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			string line;
			while ((line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length > 0 && !line.StartsWith("//"))
				{
					HostInput.Enqueue(line);
				}
			}
			bool quit = false;
			// The handler only prints, writes a file or sets `quit`; the frame loop reads `quit`
			// after each `Update`.
			HostInput.OnHostCommand = delegate(string cmd)
			{
				string[] w = cmd.Split(new char[] { ' ' }, 2);
				// Before the first `EndPaint`, `lastFrame_` is null, so there is nothing to save.
				if (w[0] == "shot" && Canvas.lastFrame_ == null)
				{
					Console.WriteLine("shot: no frame drawn yet");
				}
				else if (w[0] == "shot")
				{
					WritePng(w[1], Canvas.lastFrame_, 240, 240);
					Console.WriteLine("shot " + w[1]);
				}
				else if (w[0] == "text")
				{
					string[] soft = Canvas.GetInstance().softLabels_;
					Console.WriteLine("soft [" + soft[0] + "] [" + soft[1] + "]");
					// Pieces drawn one after another on the same line in the same colour print as one.
					List<Graphics.DrawnText> texts = Canvas.lastTexts_;
					for (int i = 0; i < texts.Count; i++)
					{
						Graphics.DrawnText t = texts[i];
						string s = t.text;
						// Each next piece is compared with the piece just merged, so chains join.
						// For example, pieces at x 10, 22 and 30 with the same y and colour print
						// as one line.
						while (i + 1 < texts.Count && texts[i + 1].y == t.y && texts[i + 1].color == t.color && texts[i + 1].x > texts[i].x && texts[i + 1].x - texts[i].x <= 14)
						{
							s += texts[++i].text;
						}
						// Alpha is masked off, so the colour prints as six hex digits.
						Console.WriteLine("text " + t.x + "," + t.y + " #" + (t.color & 0xFFFFFF).ToString("X6") + " " + s);
					}
				}
				else if (w[0] == "quit")
				{
					quit = true;
				}
			};
			main.Main game = new main.Main();
			game.Start();
			// Reading all input up front means `HasPending` turning false is also a stop.
			while (!quit && !Application.quitRequested_ && HostInput.HasPending())
			{
				game.Update();
			}
			Console.WriteLine(Application.quitRequested_ ? "program ended" : "host stopped");
			return 0;
		}

		/// <summary>
		/// Writes ARGB pixels as an 8-bit RGB PNG.
		/// </summary>
		private static void WritePng(string file, int[] argb, int w, int h)
		{
			// Each row is one filter byte plus 3 bytes per pixel: at 240 wide that is 721 bytes a
			// row, 173040 in all.
			byte[] raw = new byte[(w * 3 + 1) * h];
			for (int y = 0; y < h; y++)
			{
				int p = y * (w * 3 + 1);
				// Filter type 0 stores the row unchanged.
				raw[p++] = 0;
				for (int x = 0; x < w; x++)
				{
					int c = argb[y * w + x];
					raw[p++] = (byte)(c >> 16);
					raw[p++] = (byte)(c >> 8);
					raw[p++] = (byte)c;
				}
			}
			MemoryStream z = new MemoryStream();
			// `leaveOpen` keeps `z` usable after disposing flushes the compressed data.
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
			{
				zs.Write(raw, 0, raw.Length);
			}
			using (FileStream fs = File.Create(file))
			{
				fs.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
				byte[] ihdr = new byte[13];
				Put(ihdr, 0, w);
				Put(ihdr, 4, h);
				ihdr[8] = 8;
				// Bit depth 8 and colour type 2 mean RGB. The last three bytes stay 0, the
				// standard compression, filter and no interlace.
				ihdr[9] = 2;
				Chunk(fs, "IHDR", ihdr);
				Chunk(fs, "IDAT", z.ToArray());
				Chunk(fs, "IEND", new byte[0]);
			}
		}

		/// <summary>
		/// Writes `v` big-endian, as PNG requires.
		/// </summary>
		private static void Put(byte[] b, int o, int v)
		{
			b[o] = (byte)(v >> 24);
			b[o + 1] = (byte)(v >> 16);
			b[o + 2] = (byte)(v >> 8);
			b[o + 3] = (byte)v;
		}

		private static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			Put(head, 0, data.Length);
			for (int i = 0; i < 4; i++)
			{
				head[4 + i] = (byte)type[i];
			}
			// The PNG CRC-32 covers the type and data but not the length, so it starts at index 4.
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + data.Length; i++)
			{
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++)
				{
					crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
				}
			}
			byte[] tail = new byte[4];
			// The register is complemented at the end, as CRC-32 defines.
			Put(tail, 0, (int)~crc);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			s.Write(tail, 0, 4);
		}
	}
}
