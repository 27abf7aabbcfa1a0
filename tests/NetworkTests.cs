/*
 * Checks the client's uploads and its connection error handling against a loopback HttpListener.
 * Each instance points GAME_DATA_DIR at a fresh temp directory, and Dispose restores that variable
 * and both server URLs and deletes the directory. The upload test serves four requests on a
 * background task, logging each file name with its index and copying request bodies into an info
 * stream or a save stream. It then calls SendSaveData twice: once with a stored record, and once
 * after the record's file is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using bririlin.common.cfg;
using bririlin.unity.io;
using bririlin.unity.ui;
using main;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>The client's calls to the game server, against a listener on loopback.</summary>
	[Collection("game")]
	public class NetworkTests : IDisposable
	{
		private readonly string dir_ = Path.Combine(Path.GetTempPath(), "nettest_" + Guid.NewGuid().ToString("N"));
		private readonly string oldDir_ = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
		private readonly string oldSp_ = Config.URL_SP;
		private readonly string oldServer_ = Config.SERVER_URL;

		public NetworkTests()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir_);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", oldDir_);
			Config.URL_SP = oldSp_;
			Config.SERVER_URL = oldServer_;
			if (Directory.Exists(dir_))
			{
				Directory.Delete(dir_, true);
			}
		}

		/// <summary>A loopback port nothing listens on.</summary>
		private static int FreePort()
		{
			// Port 0 lets the OS pick a free port; stopping the listener leaves that port unbound
			// for the caller.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		[Fact]
		public async Task SendSaveDataPostsInfoAndSaveChunks()
		{
			int port = FreePort();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			List<string> files = new List<string>();
			MemoryStream info = new MemoryStream(), save = new MemoryStream();
			Task serve = Task.Run(delegate
			{
				// Four requests: info0, save0 and save1 from the first send, then info0 from the
				// second.
				for (int n = 0; n < 4; n++)
				{
					HttpListenerContext ctx = listener.GetContext();
					string file = ctx.Request.QueryString["file"];
					files.Add(file + ctx.Request.QueryString["index"]);
					// Bodies are appended, so info ends up holding both texts.
					ctx.Request.InputStream.CopyTo(file == "info" ? info : save);
					ctx.Response.Close();
				}
			});
			Config.URL_SP = "http://127.0.0.1:" + port + "/sp?";
			AppData apdat = AppData.GetInstance();
			apdat.InitSystemSaveData();
			apdat.sysSave_.strs[10] = "memo";
			AppData.currentSaveSlot_ = 0;
			// 60000 bytes split into 51200-byte chunks gives save0 (51200) and save1 (8800); seed
			// 1 keeps the bytes repeatable.
			byte[] record = new byte[60000];
			new Random(1).NextBytes(record);
			RecordStore.OpenRecordStore(0).WriteRecord(1, record);
			// Consumes queued input and settles the key state, so only the enqueued ok reaches the
			// confirm screen.
			while (HostInput.HasPending())
			{
				Canvas.GetInstance().DecideKeyState();
			}
			Canvas.GetInstance().DecideKeyState();

			// The screen waits for the confirm key, then posts the text and the save in 51200-byte chunks.
			HostInput.Enqueue("key ok");
			Task send = Task.Run(delegate { apdat.SendSaveData("user text"); });
			Assert.Same(send, await Task.WhenAny(send, Task.Delay(20000)));
			Assert.Equal(new string[] { "info0", "save0", "save1" }, files.ToArray());
			Assert.Contains("user text", System.Text.Encoding.UTF8.GetString(info.ToArray()));
			Assert.Equal(record, save.ToArray());
			Assert.Equal("", apdat.sysSave_.strs[10]);

			// A save that cannot be read is noted in the text, which is sent alone.
			File.Delete(Path.Combine(dir_, "rs0_1.dat"));
			HostInput.Enqueue("key ok");
			send = Task.Run(delegate { apdat.SendSaveData("user text"); });
			Assert.Same(send, await Task.WhenAny(send, Task.Delay(10000)));
			// serve ends only after its fourth request, so this confirms the second send posted
			// exactly once.
			Assert.Same(serve, await Task.WhenAny(serve, Task.Delay(1000)));
			listener.Stop();
			Assert.Equal(new string[] { "info0", "save0", "save1", "info0" }, files.ToArray());
			Assert.Contains("RecordStore[", System.Text.Encoding.UTF8.GetString(info.ToArray()));
			// The save stream is unchanged because the second send posts no chunk.
			Assert.Equal(record, save.ToArray());
		}

		[Fact]
		public void RefusedConnectionGivesTheAdvice()
		{
			Config.SERVER_URL = "http://127.0.0.1:" + FreePort() + "/";
			AppData apdat = AppData.GetInstance();
			Assert.Throws<ConnectionException>(delegate { apdat.CgiRegist("-1", "0"); });
			Assert.Equal("通信を許可し電波状況\nを確認して下さい", apdat.GetHttpErrorText());
		}
	}
}
