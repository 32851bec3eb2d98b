// Stand-in for the game's room server: a loopback TCP server that lists the open rooms and seats the players who join.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SimpleJSON;

namespace Multiplayer
{
	/// <summary>
	/// Takes one request line a connection (the client's keyIndex, then a JSON object with "cmd")
	/// and answers with one JSON line. A room's "host" is 1 for a public room, else the id of the
	/// player who opened it; "n1".."n4" are the nicks in its seats, n1 the host's.
	/// </summary>
	public static class RoomServer
	{
		static readonly JSONNode m_Rooms = JSONNode.Parse(@"[
			{""roomID"":1,""host"":1,""roomType"":11,""timeLimit"":5,""mode"":0,""n1"":""Lana|Knight""},
			{""roomID"":2,""host"":1,""roomType"":13,""timeLimit"":8,""mode"":2,""n1"":""Bo|Farmer"",""n2"":""Pip|Shearer""},
			{""roomID"":3,""host"":100000201,""roomType"":12,""timeLimit"":3,""mode"":0,""n1"":""Mori|Shepherd"",""n2"":""Lana|Knight"",""n3"":""Pip|Shearer""},
			{""roomID"":4,""host"":100000203,""roomType"":12,""timeLimit"":5,""mode"":2,""n1"":""Bo|Farmer""},
			{""roomID"":5,""host"":1,""roomType"":11,""timeLimit"":3,""mode"":0,""n1"":""Tam|Drover"",""n2"":""Ned|Baker"",""n3"":""Ida|Weaver"",""n4"":""Ray|Miller""},
			{""roomID"":6,""host"":1,""roomType"":13,""timeLimit"":5,""mode"":1,""n1"":""Ida|Weaver""}]");
		static TcpListener m_Listener;

		/// <summary>Listens on 127.0.0.1 port GAME_MP_PORT, or on a free port that it then puts in GAME_MP_PORT.</summary>
		public static void Start()
		{
			lock (m_Rooms)
			{
				if (m_Listener != null) { return; }
				string port = Environment.GetEnvironmentVariable("GAME_MP_PORT");
				m_Listener = new TcpListener(IPAddress.Loopback, string.IsNullOrEmpty(port) ? 0 : int.Parse(port));
				m_Listener.Start();
				Environment.SetEnvironmentVariable("GAME_MP_PORT", ((IPEndPoint)m_Listener.LocalEndpoint).Port.ToString());
			}
			new Thread(Serve) { IsBackground = true }.Start();
		}

		static void Serve()
		{
			while (true)
			{
				using (TcpClient client = m_Listener.AcceptTcpClient())
				{
					try
					{
						NetworkStream stream = client.GetStream();
						string line = new StreamReader(stream, Encoding.UTF8).ReadLine();
						if (line == null || line.IndexOf('{') < 0) { continue; }
						byte[] reply = Encoding.UTF8.GetBytes(Answer(JSONNode.Parse(line.Substring(line.IndexOf('{')))) + "\n");
						stream.Write(reply, 0, reply.Length);
					}
					catch (IOException) { }
				}
			}
		}

		static string Answer(JSONNode req)
		{
			JSONClass reply = new JSONClass();
			lock (m_Rooms)
			{
				switch ((string)req["cmd"])
				{
				case "listRoom":
					// Rooms whose type, time limit and mode are each in the request's comma-separated lists.
					JSONArray rooms = new JSONArray();
					foreach (JSONNode room in m_Rooms)
					{
						if (In(req["roomType"], room["roomType"]) && In(req["timeLimit"], room["timeLimit"]) && In(req["mode"], room["mode"]))
						{
							rooms.Add(room);
						}
					}
					reply["rooms"] = rooms;
					break;
				case "joinRoom":
					// Seats "nick" in the first free seat of room "roomID", once; the reply holds the room and the seat.
					foreach (JSONNode room in m_Rooms)
					{
						if (room["roomID"].AsInt != req["roomID"].AsInt) { continue; }
						for (int seat = 1; seat <= 4; seat++)
						{
							if ((string)room["n" + seat] == (string)req["nick"])
							{
								reply["error"] = "inRoom";
								return reply.ToString();
							}
						}
						for (int seat = 1; seat <= 4; seat++)
						{
							if (room["n" + seat] == null)
							{
								room["n" + seat] = (string)req["nick"];
								reply["room"] = room;
								reply["seat"].AsInt = seat;
								return reply.ToString();
							}
						}
						reply["error"] = "fullRoom";
						return reply.ToString();
					}
					reply["error"] = "noRoom";
					break;
				default:
					reply["error"] = "unknownCmd";
					break;
				}
			}
			return reply.ToString();
		}

		static bool In(string list, string value)
		{
			return Array.IndexOf(list.Split(','), value) >= 0;
		}
	}
}
