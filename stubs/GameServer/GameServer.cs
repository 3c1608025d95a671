// Stand-in for the game's server, which is not rebuilt: a small TCP server on this machine that
// answers each packet netManager sends, from the state it keeps (users by UDID, nicknames, balances,
// each user's last save, registered scores, its clock). Packets both ways are framed as the client
// frames them: packet id and body size as little-endian ints, then the body. Purchases are priced
// as the client prices each item code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

/// <summary>
/// Each accepted connection runs on its own background thread, which reads framed packets until the
/// stream ends. Answer builds each reply from the shared Users and Scores lists, and those changes
/// happen one packet at a time under m_lock. Scores are ranked by week, keeping each user's best
/// score, and a purchase is charged only when the user holds enough of both currencies.
/// </summary>
public sealed class GameServer : IDisposable
{
	public sealed class User
	{
		public long Id;
		public string Udid = string.Empty;
		public string Nick = string.Empty;
		public int Country;
		public int Level = 1;
		public int Ruby;
		public int Coin;
		public int Char;
		public int Pet;
		public byte[] Save;
	}

	public sealed class Score
	{
		public User User;
		public int Value;
		public int Level;
		public int Char;
		public int Pet;
		public DateTime Time;
	}

	const int NICKNAME_LEN = 32;
	static readonly int[] s_padRuby = { 5, 11, 24, 65, 150 };
	static readonly int[] s_goldRuby = { 10, 55, 120, 400, 750 };
	static readonly int[] s_goldCoin = { 10000, 55000, 120000, 400000, 750000 };
	static readonly int[] s_eggRuby = { 10, 20, 50, 30 };

	readonly TcpListener m_listener;
	readonly object m_lock = new object();
	public readonly List<User> Users = new List<User>();
	public readonly List<Score> Scores = new List<Score>();

	// What CheckNoti answers: the version (the client opens the update panel when it is newer than
	// its own) and the notice image address.
	public int Version = 9;
	public string NotifyURL;
	// What LoginUserNew2 answers as the ruby promotions: item code and sale percent, five of them.
	public int[,] Promotions = new int[5, 2];
	public Func<DateTime> Clock = () => DateTime.Now;

	// Listens on this machine, on the given port or a free one.
	public GameServer(int port = 0)
	{
		m_listener = new TcpListener(IPAddress.Loopback, port);
		m_listener.Start();
		Thread accept = new Thread(Accept);
		accept.IsBackground = true;
		accept.Start();
	}

	public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

	public void Dispose() { m_listener.Stop(); }

	public User AddUser(string udid, string nick, int country)
	{
		lock (m_lock)
		{
			User user = new User { Id = 1000 + Users.Count, Udid = udid, Nick = nick, Country = country };
			Users.Add(user);
			return user;
		}
	}

	public User FindUser(string udid)
	{
		lock (m_lock) return Users.Find(u => u.Udid == udid);
	}

	void Accept()
	{
		try
		{
			while (true)
			{
				TcpClient client = m_listener.AcceptTcpClient();
				Thread serve = new Thread(() => Serve(client));
				serve.IsBackground = true;
				serve.Start();
			}
		}
		catch (SocketException) { }
		catch (ObjectDisposedException) { }
	}

	void Serve(TcpClient client)
	{
		using (client)
		{
			try
			{
				NetworkStream stream = client.GetStream();
				byte[] header = new byte[8];
				while (ReadFully(stream, header))
				{
					byte[] body = new byte[BitConverter.ToInt32(header, 4)];
					if (!ReadFully(stream, body)) return;
					int id = BitConverter.ToInt32(header, 0);
					byte[] reply;
					// Monitor locks are re-entrant, so AddUser and FindUser can take m_lock again
					// from inside Answer without blocking.
					lock (m_lock) reply = Answer(id, new BinaryReader(new MemoryStream(body)));
					if (reply == null) continue;
					stream.Write(BitConverter.GetBytes(id), 0, 4);
					stream.Write(BitConverter.GetBytes(reply.Length), 0, 4);
					stream.Write(reply, 0, reply.Length);
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException)) Console.WriteLine("GameServer: " + e);
			}
		}
	}

	static bool ReadFully(Stream stream, byte[] buff)
	{
		int pos = 0;
		while (pos < buff.Length)
		{
			int read = stream.Read(buff, pos, buff.Length - pos);
			if (read <= 0) return false;
			pos += read;
		}
		return true;
	}

	static string Text(BinaryReader r, int len) { return Encoding.ASCII.GetString(r.ReadBytes(len)).TrimEnd('\0'); }

	User ById(long id) { return Users.Find(u => u.Id == id); }

	byte[] Answer(int id, BinaryReader r)
	{
		MemoryStream ms = new MemoryStream();
		BinaryWriter w = new BinaryWriter(ms);
		switch (id)
		{
			case 2000: // CheckNoti
				w.Write(Version);
				if (string.IsNullOrEmpty(NotifyURL)) w.Write((byte)0);
				else w.Write(Encoding.ASCII.GetBytes(NotifyURL));
				break;
			case 2001: // RegistUser
			{
				int country = r.ReadInt32();
				string udid = Text(r, 42), nick = Text(r, NICKNAME_LEN);
				if (Users.Exists(u => u.Nick == nick) || Users.Exists(u => u.Udid == udid)) { w.Write(0); break; }
				w.Write(1);
				w.Write(AddUser(udid, nick, country).Id);
				break;
			}
			case 2002: // CheckNickName
			{
				string nick = Text(r, NICKNAME_LEN);
				w.Write(nick.Length > 0 && !Users.Exists(u => u.Nick == nick) ? 1 : 0);
				break;
			}
			case 2004: // RegistScore
			{
				User user = ById(r.ReadInt64());
				if (user == null) { w.Write(0); break; }
				Score s = new Score { User = user, Value = r.ReadInt32(), Level = r.ReadInt32(), Char = r.ReadInt32(), Pet = r.ReadInt32(), Time = Clock() };
				user.Level = s.Level;
				user.Char = s.Char;
				user.Pet = s.Pet;
				Scores.Add(s);
				w.Write(1);
				break;
			}
			case 2005: // RankList
			case 2006: // CountryRankList
			{
				User user = ById(r.ReadInt64());
				List<Score> week = Best(Week(Clock()), id == 2006 ? user.Country : (int?)null);
				WriteRanks(w, week, user);
				w.Write(user.Char);
				w.Write(user.Pet);
				break;
			}
			case 2007: // BuyItem
			{
				User user = ById(r.ReadInt64());
				int ruby, coin;
				bool known = Price(r.ReadInt32(), out ruby, out coin);
				bool paid = known && user.Ruby >= ruby && user.Coin >= coin;
				if (paid)
				{
					user.Ruby -= ruby;
					user.Coin -= coin;
				}
				w.Write(paid ? 1 : 0);
				w.Write(user.Ruby);
				w.Write(user.Coin);
				break;
			}
			case 2009: // SaveData
			{
				User user = ById(r.ReadInt64());
				user.Save = r.ReadBytes((int)(r.BaseStream.Length - 8));
				w.Write(1);
				break;
			}
			case 2010: // LoadData
			{
				User user = ById(r.ReadInt64());
				w.Write(user.Save == null ? 0 : 1);
				if (user.Save != null) w.Write(user.Save);
				break;
			}
			case 2011: // CheckPrevRank
			{
				User user = ById(r.ReadInt64());
				WriteRanks(w, Best(Week(Clock().AddDays(-7)), null), user, true);
				break;
			}
			case 2012: // CheckTime
			{
				DateTime now = Clock();
				w.Write(new DateTimeOffset(now).ToUnixTimeSeconds());
				foreach (int v in new int[] { now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second }) w.Write(v);
				break;
			}
			case 2017: // UpdateMoney2
			{
				User user = ById(r.ReadInt64());
				user.Ruby += r.ReadInt32();
				user.Coin += r.ReadInt32();
				user.Level = r.ReadInt32();
				w.Write(1);
				w.Write(user.Ruby);
				w.Write(user.Coin);
				w.Write(0);
				break;
			}
			case 2018: // LoginUserNew2
			{
				User user = FindUser(Text(r, 50));
				w.Write(user == null ? 0 : 1);
				w.Write(user == null ? 0L : user.Id);
				foreach (int v in user == null ? new int[6] : new int[] { user.Country, user.Ruby, user.Coin, user.Pet, user.Char, user.Level }) w.Write(v);
				WriteNick(w, user == null ? string.Empty : user.Nick);
				w.Write(Promotions.GetLength(0));
				for (int i = 0; i < 5; i++)
				{
					w.Write(Promotions[i, 0]);
					w.Write(Promotions[i, 1]);
				}
				break;
			}
			default:
				return null;
		}
		return ms.ToArray();
	}

	static void WriteNick(BinaryWriter w, string nick)
	{
		byte[] b = new byte[NICKNAME_LEN];
		Encoding.ASCII.GetBytes(nick, 0, Math.Min(nick.Length, NICKNAME_LEN), b, 0);
		w.Write(b);
	}

	static int Week(DateTime time)
	{
		DateTimeFormatInfo f = CultureInfo.CurrentCulture.DateTimeFormat;
		// The day is shifted back by one before the week number is taken, so each ranking week
		// starts a day after the culture's first day of the week.
		return time.Year * 100 + CultureInfo.CurrentCulture.Calendar.GetWeekOfYear(time.AddDays(-1), f.CalendarWeekRule, f.FirstDayOfWeek);
	}

	// Each user's best score of the week, best first.
	List<Score> Best(int week, int? country)
	{
		return Scores.Where(s => Week(s.Time) == week && (country == null || s.User.Country == country))
			.GroupBy(s => s.User).Select(g => g.OrderByDescending(s => s.Value).First())
			.OrderByDescending(s => s.Value).ToList();
	}

	// The user's score and rank (previous week: the rank alone), then fifty rows.
	static void WriteRanks(BinaryWriter w, List<Score> ranks, User user, bool rankOnly = false)
	{
		int mine = ranks.FindIndex(s => s.User == user);
		if (!rankOnly) w.Write(mine < 0 ? 0 : ranks[mine].Value);
		w.Write(mine < 0 ? 0 : mine + 1);
		for (int i = 0; i < 50; i++)
		{
			Score s = i < ranks.Count ? ranks[i] : null;
			foreach (int v in s == null ? new int[5] : new int[] { s.Value, s.User.Country, s.Char, s.Pet, s.Level }) w.Write(v);
			WriteNick(w, s == null ? string.Empty : s.User.Nick);
		}
	}

	// The rubies and coins an item code costs, as the client spends them.
	static bool Price(int code, out int ruby, out int coin)
	{
		ruby = 0;
		coin = 0;
		DataManager data = DataManager.instance;
		int group = code / 1000, rest = code % 1000;
		// Gold packs get a negative coin price, so BuyItem's balance check always passes on coins
		// and the subtraction adds them; for example, code 2002 takes 55 rubies and gives 55000
		// coins.
		if (code > 2000 && code <= 2005) { ruby = s_goldRuby[code - 2001]; coin = -s_goldCoin[code - 2001]; }
		else if (code > 3000 && code <= 3005) ruby = s_padRuby[code - 3001];
		else if (group == 6 && rest / 100 < 8)
		{
			int chr = rest / 100, level = rest % 100;
			if (level > 0) coin = data.Get_CharLevelUpPrice(chr);
			else if (chr == 6) coin = data.Get_CharPrice_gold(chr);
			else ruby = data.Get_CharPrice(chr);
		}
		else if (code == 7008) ruby = 7;
		else if (code > 7000 && code <= 7009) coin = data.Get_ItemPrice(code == 7009 ? 7 : code - 7001);
		else if (code >= 8000 && code <= 8003) ruby = s_eggRuby[code - 8000];
		else if (code >= 9000 && code < 11100) coin = 2000 * (code % 100);
		else if (group == 12 || group == 13) coin = data.Get_skillPrice(0, rest);
		else if (group == 14) coin = data.Get_skillPrice(3, rest);
		else if (group >= 15 && group <= 22) coin = data.Get_skillPrice(4, rest);
		else if (group == 23) coin = data.Get_skillPrice(5, rest - 1);
		else return false;
		return true;
	}
}
