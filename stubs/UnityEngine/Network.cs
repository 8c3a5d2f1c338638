// Stand-in for the Unity engine: the old built-in networking. Compiles now and answers as an
// offline Unity does (not a server, not a client); TCP on this machine comes with its own issue.
using System;

namespace UnityEngine
{
	public enum RPCMode { Server, Others, OthersBuffered, All, AllBuffered }
	public enum NetworkDisconnection { LostConnection, Disconnected }
	public enum NetworkConnectionError { NoError, CreateSocketOrThreadFailure, ConnectionFailed }

	public struct NetworkViewID
	{
		internal int id;
		public override string ToString() { return "AllocatedID: " + id; }
	}

	public struct NetworkPlayer
	{
		public string ipAddress { get { return "127.0.0.1"; } }
	}

	public struct NetworkMessageInfo { }

	public class BitStream
	{
		public bool isWriting;
		public bool isReading { get { return !isWriting; } }
		public void Serialize(ref Vector3 value) { }
		public void Serialize(ref int value) { }
		public void Serialize(ref bool value) { }
		public void Serialize(ref float value) { }
	}

	public class NetworkView : Behaviour
	{
		public Component observed;
		public NetworkViewID viewID;
		public bool isMine { get { return true; } }
		public void RPC(string name, RPCMode mode, params object[] args) { }
	}

	public class HostData
	{
		public string gameName;
		public int connectedPlayers;
		public int playerLimit;
	}

	public static class Network
	{
		public static bool isServer { get { return false; } }
		public static bool isClient { get { return false; } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static int maxConnections { get { return 0; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }
		public static bool HavePublicAddress() { return false; }
		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat) { return NetworkConnectionError.CreateSocketOrThreadFailure; }
		public static NetworkConnectionError Connect(string ip, int port) { Engine.SendMessageToAll("OnFailedToConnect", NetworkConnectionError.ConnectionFailed); return NetworkConnectionError.ConnectionFailed; }
		public static NetworkConnectionError Connect(HostData host) { return Connect("", 0); }
		public static void Disconnect() { }
		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group) { return Object.Instantiate(prefab, position, rotation); }
		internal static void Pump() { }
	}

	public static class MasterServer
	{
		public static void ClearHostList() { }
		public static void RequestHostList(string gameType) { }
		public static HostData[] PollHostList() { return new HostData[0]; }
		public static void RegisterHost(string gameType, string gameName) { }
	}
}
