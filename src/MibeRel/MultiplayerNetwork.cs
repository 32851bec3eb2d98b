using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using SimpleJSON;

namespace MibeRel
{
	/// <summary>
	/// Client of the room server. Each request is one TcpFormPlain line sent over its own
	/// loopback TCP connection to port GAME_MP_PORT; the server answers with one JSON line, which
	/// goes to the callback.
	/// </summary>
	public class MultiplayerNetwork
	{
		/// <summary>
		/// Written in front of every request line, outside the JSON.
		/// </summary>
		public static string keyIndex = string.Empty;

		private static MultiplayerNetwork m_Instance;

		public static MultiplayerNetwork instance
		{
			get
			{
				if (m_Instance == null) { m_Instance = new MultiplayerNetwork(); }
				return m_Instance;
			}
		}

		/// <summary>
		/// Lists the open rooms matching the comma-separated room types, turn time limits and
		/// modes. The reply holds them in "rooms".
		/// </summary>
		public void ListRoom(string roomTypes, string timeLimits, string modes, Action<JSONClass> callback)
		{
			TcpFormPlain form = new TcpFormPlain();
			form.AddField("cmd", "listRoom");
			form.AddField("roomType", roomTypes);
			form.AddField("timeLimit", timeLimits);
			form.AddField("mode", modes);
			Send(form, callback);
		}

		public void Send(TcpFormPlain form, Action<JSONClass> callback)
		{
			string reply;
			using (TcpClient client = new TcpClient("127.0.0.1", int.Parse(Environment.GetEnvironmentVariable("GAME_MP_PORT"))))
			{
				NetworkStream stream = client.GetStream();
				byte[] data = Encoding.UTF8.GetBytes(form.FinalizeD());
				stream.Write(data, 0, data.Length);
				reply = new StreamReader(stream, Encoding.UTF8).ReadLine();
			}
			callback((JSONClass)JSONNode.Parse(reply));
		}
	}
}
