// Stand-in for the Unity engine: the old built-in networking, over TCP on this machine only
// (loopback), with length-prefixed messages; the master server is a host list file shared by the
// processes on this machine. Own code, written from Unity's documented behaviour.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace UnityEngine
{
	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
	public enum NetworkDisconnection { LostConnection, Disconnected }
	public enum NetworkConnectionError { NoError, CreateSocketOrThreadFailure, ConnectionFailed }

	public struct NetworkViewID
	{
		internal int id, owner;
		public override string ToString() { return "AllocatedID: " + id; }
	}

	public struct NetworkPlayer
	{
		public string ipAddress { get { return "127.0.0.1"; } }
	}

	public struct NetworkMessageInfo { }

	public class BitStream
	{
		readonly BinaryWriter writer;
		readonly BinaryReader reader;
		internal BitStream(BinaryWriter writer, BinaryReader reader) { this.writer = writer; this.reader = reader; }
		public bool isWriting { get { return writer != null; } }
		public void Serialize(ref Vector3 value)
		{
			float x = value.x, y = value.y, z = value.z;
			Serialize(ref x); Serialize(ref y); Serialize(ref z);
			value = new Vector3(x, y, z);
		}
		public void Serialize(ref int value) { if (writer != null) writer.Write(value); else value = reader.ReadInt32(); }
		public void Serialize(ref bool value) { if (writer != null) writer.Write(value); else value = reader.ReadBoolean(); }
		public void Serialize(ref float value) { if (writer != null) writer.Write(value); else value = reader.ReadSingle(); }
	}

	public class NetworkView : Behaviour
	{
		public Component observed;
		internal NetworkViewID id;
		/// <summary>A scene's views are numbered in the scene's order, the same on every peer.</summary>
		public NetworkViewID viewID { get { if (id.id == 0 && !gameObject.isPrefab) Network.NumberSceneViews(); return id; } }
		public bool isMine { get { return viewID.owner == Network.self; } }
		public void RPC(string name, RPCMode mode, params object[] args) { Network.SendRPC(this, name, mode, args); }
	}

	public class HostData
	{
		public string gameName;
		public int connectedPlayers;
		public int playerLimit;
		public string[] ip;
		public int port;
	}

	public static class Network
	{
		/// <summary>The prefabs that Network.Instantiate makes on every peer, by name; the host fills it.</summary>
		public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

		class Peer { public TcpClient tcp; public bool welcomed, closed; }

		const byte Welcome = 0, Call = 1, Make = 2, State = 3;
		const int Allocated = 100000;
		static readonly ConcurrentQueue<(Peer, byte[])> inbox = new ConcurrentQueue<(Peer, byte[])>();
		static readonly List<Peer> clients = new List<Peer>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static TcpListener listener;
		static Peer server;
		static int maxClients, nextPlayer, allocated;
		static long lastFrame;
		static bool loaded;
		internal static int self, port;

		public static bool isServer { get { return listener != null; } }
		public static bool isClient { get { return server != null && server.welcomed; } }
		/// <summary>A server's clients; on a client, only the server.</summary>
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[isServer ? clients.Count : isClient ? 1 : 0]; } }
		public static int maxConnections { get { return maxClients; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
		public static bool HavePublicAddress() { return false; }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			if (listener != null || server != null) return NetworkConnectionError.CreateSocketOrThreadFailure;
			try
			{
				listener = new TcpListener(IPAddress.Loopback, listenPort);
				listener.Start();
			}
			catch (SocketException e)
			{
				Debug.LogError("InitializeServer: " + e.Message);
				listener = null;
				return NetworkConnectionError.CreateSocketOrThreadFailure;
			}
			Open();
			maxClients = connections;
			port = listenPort;
			nextPlayer = 1;
			self = 0;
			return NetworkConnectionError.NoError;
		}

		/// <summary>Connects to a server on this machine; OnConnectedToServer or OnFailedToConnect follows.</summary>
		public static NetworkConnectionError Connect(string ip, int remotePort)
		{
			if (listener != null || server != null) return NetworkConnectionError.ConnectionFailed;
			Open();
			server = new Peer { tcp = new TcpClient() };
			try
			{
				// No address but this machine's is ever reached.
				if (!IPAddress.TryParse(ip, out IPAddress address) || !IPAddress.IsLoopback(address)) throw new SocketException((int)SocketError.HostUnreachable);
				server.tcp.Connect(address, remotePort);
				Listen(server);
			}
			catch (SocketException) { inbox.Enqueue((server, null)); }
			return NetworkConnectionError.NoError;
		}

		// Messages that came while a level loaded wait a frame more, until the new scene's scripts have started.
		static void Open()
		{
			Engine.SceneLoaded -= Loaded;
			Engine.SceneLoaded += Loaded;
		}

		static void Loaded() { loaded = true; }

		public static NetworkConnectionError Connect(HostData host) { return Connect(host.ip[0], host.port); }

		public static void Disconnect()
		{
			bool open = isServer || isClient;
			listener?.Stop();
			listener = null;
			foreach (Peer peer in clients) Close(peer);
			clients.Clear();
			if (server != null) Close(server);
			server = null;
			self = 0;
			MasterServer.Update();
			if (open) Engine.SendMessageToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			string name = Prefabs.First(p => p.Value == prefab).Key;
			var id = new NetworkViewID { id = (self + 1) * Allocated + ++allocated, owner = self };
			SendAll(null, Message(Make, w => { w.Write(name); w.Write(id.id); w.Write(id.owner); Write(w, position); }));
			return MakeCopy(name, id, position);
		}

		static GameObject MakeCopy(string name, NetworkViewID id, Vector3 position)
		{
			// The copy takes its view's id from the prefab, so the view is set up before Awake.
			NetworkView view = Prefabs[name].GetComponent<NetworkView>();
			view.id = id;
			try { return (GameObject)Object.Instantiate(Prefabs[name], position, Quaternion.identity); }
			finally { view.id = default; }
		}

		internal static void SendRPC(NetworkView view, string name, RPCMode mode, object[] args)
		{
			byte[] message = Message(Call, w =>
			{
				w.Write(view.viewID.id); w.Write((byte)mode); w.Write(name); w.Write(args.Length);
				foreach (object arg in args) Write(w, arg);
			});
			// A client's messages all go through the server, which runs and passes them on.
			if (isClient || (isServer && mode != RPCMode.Server)) SendAll(null, message);
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (isServer && mode == RPCMode.Server)) Run(view, name, args);
		}

		static void Run(NetworkView view, string name, object[] args)
		{
			foreach (MonoBehaviour script in view.GetComponents<MonoBehaviour>())
			{
				var method = Engine.FindMethod(script.GetType(), name);
				if (method != null && method.IsDefined(typeof(RPC), true)) Engine.Invoke(script, name, args);
			}
		}

		static IEnumerable<NetworkView> Views()
		{
			return Engine.SceneObjects().SelectMany(g => g.components).OfType<NetworkView>().Where(v => !v.destroyed).ToArray();
		}

		internal static void NumberSceneViews()
		{
			int n = 0;
			foreach (NetworkView view in Views()) if (view.id.id < Allocated) view.id = new NetworkViewID { id = ++n };
		}

		static NetworkView Find(int id)
		{
			NumberSceneViews();
			return Views().FirstOrDefault(v => v.id.id == id);
		}

		/// <summary>At each frame's start: the master server's answer, new clients, the messages that
		/// came (held while a level loads), the observed scripts' state; frames keep the clock's pace.</summary>
		internal static void Pump()
		{
			MasterServer.Answer();
			if (listener == null && server == null) return;
			long wait = lastFrame + 20 - clock.ElapsedMilliseconds;
			if (wait > 0) Thread.Sleep((int)wait);
			lastFrame = clock.ElapsedMilliseconds;
			while (listener != null && listener.Pending()) Accept(listener.AcceptTcpClient());
			while (!loaded && !Engine.LevelPending && inbox.TryDequeue(out var message)) Receive(message.Item1, message.Item2);
			loaded = false;
			if (Engine.FrameCount % 5 == 0 && (isServer || isClient))
				foreach (NetworkView view in Views())
				{
					if (view.observed == null || !view.isMine) continue;
					SendAll(null, Message(State, w =>
					{
						w.Write(view.id.id);
						Engine.Invoke(view.observed, "OnSerializeNetworkView", new object[] { new BitStream(w, null), new NetworkMessageInfo() });
					}));
				}
		}

		static void Accept(TcpClient tcp)
		{
			if (clients.Count >= maxClients) { tcp.Close(); return; }
			var peer = new Peer { tcp = tcp, welcomed = true };
			clients.Add(peer);
			Listen(peer);
			Send(peer, Message(Welcome, w => w.Write(nextPlayer++)));
			MasterServer.Update();
		}

		static void Receive(Peer from, byte[] data)
		{
			if (from.closed) return;
			if (data == null)
			{
				Close(from);
				if (clients.Remove(from)) MasterServer.Update();
				if (from != server) return;
				server = null;
				self = 0;
				if (from.welcomed) Engine.SendMessageToAll("OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
				else Engine.SendMessageToAll("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
				return;
			}
			var r = new BinaryReader(new MemoryStream(data));
			byte kind = r.ReadByte();
			if (kind == Welcome)
			{
				self = r.ReadInt32();
				from.welcomed = true;
				Engine.SendMessageToAll("OnConnectedToServer");
				return;
			}
			// The server passes on what a client sent to the other clients.
			if (isServer && !(kind == Call && data[5] == (byte)RPCMode.Server)) SendAll(from, data);
			if (kind == Make)
			{
				string name = r.ReadString();
				MakeCopy(name, new NetworkViewID { id = r.ReadInt32(), owner = r.ReadInt32() }, (Vector3)Read(r));
				return;
			}
			NetworkView view = Find(r.ReadInt32());
			if (view == null) return;
			if (kind == Call)
			{
				r.ReadByte();
				string name = r.ReadString();
				var args = new object[r.ReadInt32()];
				for (int i = 0; i < args.Length; i++) args[i] = Read(r);
				Run(view, name, args);
			}
			else if (view.observed != null && !view.isMine)
				Engine.Invoke(view.observed, "OnSerializeNetworkView", new object[] { new BitStream(null, r), new NetworkMessageInfo() });
		}

		// Links and messages: each message is its length, then its bytes.

		static void Listen(Peer peer)
		{
			peer.tcp.NoDelay = true;
			var reader = new BinaryReader(peer.tcp.GetStream());
			new Thread(() =>
			{
				try { while (true) inbox.Enqueue((peer, reader.ReadBytes(reader.ReadInt32()))); }
				catch (Exception) { inbox.Enqueue((peer, null)); }
				peer.tcp.Close();
			}) { IsBackground = true }.Start();
		}

		static void Close(Peer peer)
		{
			peer.closed = true;
			// Only the sending side closes here, so what was sent still arrives; the reader closes the rest.
			try { peer.tcp.Client.Shutdown(SocketShutdown.Send); }
			catch (Exception) { peer.tcp.Close(); }
		}

		static void Send(Peer to, byte[] message)
		{
			try { to.tcp.GetStream().Write(BitConverter.GetBytes(message.Length).Concat(message).ToArray()); }
			catch (Exception) { }
		}

		/// <summary>A client's link to its server, or a server's to its clients but the one a message came from.</summary>
		static void SendAll(Peer except, byte[] message)
		{
			foreach (Peer peer in server != null ? new[] { server } : clients.ToArray()) if (peer != except) Send(peer, message);
		}

		static byte[] Message(byte kind, Action<BinaryWriter> write)
		{
			var stream = new MemoryStream();
			var w = new BinaryWriter(stream);
			w.Write(kind);
			write(w);
			return stream.ToArray();
		}

		static void Write(BinaryWriter w, object arg)
		{
			switch (arg)
			{
				case int i: w.Write('i'); w.Write(i); break;
				case float f: w.Write('f'); w.Write(f); break;
				case bool b: w.Write('b'); w.Write(b); break;
				case string s: w.Write('s'); w.Write(s); break;
				case Vector3 v: w.Write('v'); w.Write(v.x); w.Write(v.y); w.Write(v.z); break;
				default: throw new ArgumentException("RPC argument not sent: " + arg);
			}
		}

		static object Read(BinaryReader r)
		{
			switch (r.ReadChar())
			{
				case 'i': return r.ReadInt32();
				case 'f': return r.ReadSingle();
				case 'b': return r.ReadBoolean();
				case 's': return r.ReadString();
				default: return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
			}
		}
	}

	public static class MasterServer
	{
		/// <summary>The host list file shared by the processes on this machine; the host sets its place.</summary>
		public static string hostsFile = Path.Combine(Path.GetTempPath(), "masterserver-hosts.txt");
		static string registered, requested;
		static HostData[] received = new HostData[0];

		public static void ClearHostList() { received = new HostData[0]; }
		/// <summary>The answer arrives with the next frame; PollHostList returns the last one.</summary>
		public static void RequestHostList(string gameType) { requested = gameType; }
		public static HostData[] PollHostList() { return received; }

		public static void RegisterHost(string gameType, string gameName)
		{
			if (!Network.isServer) return;
			registered = gameType + "\t" + gameName;
			Update();
		}

		internal static void Answer()
		{
			if (requested == null) return;
			received = Lines().Select(l => l.Split('\t')).Where(f => f[0] == requested).Select(f => new HostData
			{
				gameName = f[1], ip = new[] { f[2] }, port = int.Parse(f[3]), connectedPlayers = int.Parse(f[5]), playerLimit = int.Parse(f[6]),
			}).ToArray();
			requested = null;
		}

		/// <summary>Writes this server's line with its players; a closed server leaves the list.</summary>
		internal static void Update()
		{
			if (registered == null) return;
			string me = "127.0.0.1\t" + Network.port + "\t";
			List<string> lines = Lines().Where(l => !l.Contains("\t" + me)).ToList();
			if (Network.isServer)
				lines.Add(registered + "\t" + me + Environment.ProcessId + "\t" + (Network.connections.Length + 1) + "\t" + (Network.maxConnections + 1));
			else registered = null;
			File.WriteAllLines(hostsFile, lines);
		}

		// Lines of servers whose process has ended are left out.
		static IEnumerable<string> Lines()
		{
			if (!File.Exists(hostsFile)) return new string[0];
			return File.ReadAllLines(hostsFile).Where(l =>
			{
				string[] f = l.Split('\t');
				try { return f.Length == 7 && !Process.GetProcessById(int.Parse(f[4])).HasExited; }
				catch (ArgumentException) { return false; }
			}).ToArray();
		}
	}
}
