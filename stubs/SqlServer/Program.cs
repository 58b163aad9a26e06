// SQL Server stand-in. SQL Server cannot be had here, so this small TDS 7.4 server lets the
// project's own System.Data.SqlClient code run unchanged: it answers PRELOGIN (no encryption),
// LOGIN7 (any user, any password), SQL batches, RPCs by procedure name and sp_executesql, from
// in-memory tables loaded at start from the seed files in data/ (see Db.cs, Procedures.cs).
// Writes change the tables for the life of the process. An unknown procedure is error 2812.
// Usage: mono SqlServerStandIn.exe [port]   (listens on 127.0.0.1, default port 14330)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
	static class Program
	{
		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 14330;
			Db db = new Db();
			db.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));
			Procedures procs = new Procedures(db);
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port);
			while(true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Thread t = new Thread(() => new Session(client, db, procs).Run());
				t.IsBackground = true;
				t.Start();
			}
		}
	}

	/// <summary>One client connection: reads TDS messages and answers each with one reply message.</summary>
	class Session
	{
		readonly TcpClient _client;
		readonly Stream _s;
		readonly Db _db;
		readonly Procedures _procs;

		public Session(TcpClient client, Db db, Procedures procs)
		{
			_client = client;
			_s = client.GetStream();
			_db = db;
			_procs = procs;
		}

		public void Run()
		{
			try
			{
				byte type;
				byte[] msg;
				while((msg = ReadMessage(out type)) != null)
				{
					Tokens reply = new Tokens();
					switch(type)
					{
						case 0x12: // PRELOGIN: version 15.0.2000, ENCRYPT_NOT_SUP, MARS off
							reply.Bytes(0, 0, 0x1A, 0, 6, 1, 0, 0x20, 0, 1, 2, 0, 0x21, 0, 1, 3, 0, 0x22, 0, 0, 4, 0, 0x22, 0, 1, 0xFF,
								0x0F, 0, 0x07, 0xD0, 0, 0, 2, 0, 0);
							break;
						// Any login name and password are accepted and no credentials are checked,
						// whereas SQL Server authenticates the login and can refuse it.
						case 0x10: // LOGIN7: collation ENVCHANGE, LOGINACK (TDS 7.4), DONE
							reply.Bytes(0xE3, 8, 0, 7, 5, 0x09, 0x04, 0xD0, 0x00, 0x34, 0);
							string prog = "SQL Server stand-in";
							reply.Bytes(0xAD).U16(1 + 4 + 1 + prog.Length * 2 + 4).Bytes(1, 0x74, 0, 0, 4).BVarChar(prog).Bytes(0x0F, 0, 0x07, 0xD0);
							reply.Done(0xFD, 0, 0, 0);
							break;
						case 0x01:
							Batch(msg, reply);
							break;
						case 0x03:
							Rpc(msg, reply);
							break;
						case 0x06: // attention
							reply.Done(0xFD, 0x20, 0, 0);
							break;
						// Transaction manager requests get error 40000 here, so SqlClient's
						// BeginTransaction, commit and rollback fail, whereas SQL Server carries
						// them out.
						default: // transaction manager and the rest
							reply.Error(new SqlError(40000, "Not supported by the stand-in."));
							reply.Done(0xFD, 0x02, 0, 0);
							break;
					}
					Send(reply.ToArray());
				}
			}
			catch(IOException)
			{
			}
			catch(SocketException)
			{
			}
			finally
			{
				_client.Close();
			}
		}

		/// <summary>Reads packets up to the end-of-message bit; null when the client has closed.</summary>
		byte[] ReadMessage(out byte type)
		{
			MemoryStream msg = new MemoryStream();
			type = 0;
			while(true)
			{
				byte[] head = ReadFully(8);
				if(head == null)
					return null;
				type = head[0];
				int len = (head[2] << 8) | head[3];
				byte[] body = ReadFully(len - 8);
				if(body == null)
					return null;
				msg.Write(body, 0, body.Length);
				if((head[1] & 1) != 0)
					return msg.ToArray();
			}
		}

		byte[] ReadFully(int n)
		{
			byte[] b = new byte[n];
			for(int got = 0, r; got < n; got += r)
			{
				if((r = _s.Read(b, got, n - got)) <= 0)
					return null;
			}
			return b;
		}

		/// <summary>Sends a reply as type 0x04 packets of at most 4096 bytes.</summary>
		void Send(byte[] data)
		{
			int off = 0;
			do
			{
				int n = Math.Min(4088, data.Length - off);
				bool last = off + n == data.Length;
				byte[] p = new byte[n + 8];
				p[0] = 4;
				p[1] = (byte)(last ? 1 : 0);
				p[2] = (byte)((n + 8) >> 8);
				p[3] = (byte)(n + 8);
				p[6] = 1;
				Array.Copy(data, off, p, 8, n);
				_s.Write(p, 0, p.Length);
				off += n;
			}
			while(off < data.Length);
		}

		void Batch(byte[] msg, Tokens reply)
		{
			int pos = BitConverter.ToInt32(msg, 0);
			string text = Encoding.Unicode.GetString(msg, pos, msg.Length - pos);
			try
			{
				Result r;
				// One lock on the shared tables makes every statement of every session run one at
				// a time, where SQL Server runs sessions concurrently under its own locking.
				lock(_db)
				{
					r = _procs.Execute(text, new Args());
				}
				foreach(ResultSet rs in r.Sets)
				{
					reply.ResultSet(rs);
					reply.Done(0xFD, 0x11, 0xC1, rs.Rows.Count);
				}
				if(r.Count >= 0)
					reply.Done(0xFD, 0x11, 0xC3, r.Count);
				reply.Done(0xFD, 0, 0, 0);
			}
			catch(SqlError e)
			{
				reply.Error(e);
				reply.Done(0xFD, 0x02, 0, 0);
			}
		}

		void Rpc(byte[] msg, Tokens reply)
		{
			Reader rd = new Reader(msg, BitConverter.ToInt32(msg, 0));
			int nameLen = rd.U16();
			string proc = nameLen == 0xFFFF ? "#" + rd.U16() : rd.Str(nameLen);
			rd.U16(); // option flags
			Args args = new Args();
			List<object> unnamed = new List<object>();
			while(!rd.End)
			{
				string name = rd.Str(rd.Byte());
				byte status = rd.Byte();
				object value = rd.Value();
				if((status & 0x02) != 0) // default value: the procedure's default applies
					continue;
				if(name.Length == 0)
					unnamed.Add(value);
				else
					args[name.TrimStart('@')] = value;
			}
			try
			{
				Result r;
				lock(_db)
				{
					if(proc == "#10" || proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
						r = _procs.Execute((string)unnamed[0], args);
					else
						r = _procs.Call(proc, args);
				}
				foreach(ResultSet rs in r.Sets)
				{
					reply.ResultSet(rs);
					reply.Done(0xFF, 0x11, 0xC1, rs.Rows.Count);
				}
				if(r.Count >= 0)
					reply.Done(0xFF, 0x11, 0xC3, r.Count);
				reply.Bytes(0x79).I32(0);
				reply.Done(0xFE, 0, 0xE0, 0);
			}
			catch(SqlError e)
			{
				reply.Error(e);
				reply.Bytes(0x79).I32(-6);
				reply.Done(0xFE, 0x02, 0xE0, 0);
			}
		}
	}

	/// <summary>Reads the parameters of an RPC request.</summary>
	class Reader
	{
		readonly byte[] _b;
		int _p;
		public Reader(byte[] b, int pos) { _b = b; _p = pos; }
		public bool End { get { return _p >= _b.Length; } }
		public byte Byte() { return _b[_p++]; }
		public int U16() { _p += 2; return BitConverter.ToUInt16(_b, _p - 2); }
		public string Str(int chars) { _p += chars * 2; return Encoding.Unicode.GetString(_b, _p - chars * 2, chars * 2); }

		/// <summary>TYPE_INFO and value: N-strings (also PLP), INTN, FLTN, DATETIMN, BITN.</summary>
		public object Value()
		{
			byte type = Byte();
			switch(type)
			{
				case 0xE7: case 0xEF: case 0xA7: case 0xAF:
				{
					int max = U16();
					_p += 5; // collation
					Encoding enc = type == 0xE7 || type == 0xEF ? Encoding.Unicode : Encoding.GetEncoding(28591);
					if(max == 0xFFFF)
					{
						if(BitConverter.ToUInt64(_b, _p) == ulong.MaxValue)
						{
							_p += 8;
							return null;
						}
						_p += 8;
						MemoryStream m = new MemoryStream();
						for(int n; (n = BitConverter.ToInt32(_b, _p)) != 0; _p += 4 + n)
							m.Write(_b, _p + 4, n);
						_p += 4;
						return enc.GetString(m.ToArray());
					}
					int len = U16();
					if(len == 0xFFFF)
						return null;
					_p += len;
					return enc.GetString(_b, _p - len, len);
				}
				case 0x26: case 0x6D: case 0x6F: case 0x68:
				{
					Byte(); // max length
					int len = Byte();
					int at = _p;
					_p += len;
					if(len == 0)
						return null;
					if(type == 0x68)
						return _b[at] != 0;
					if(type == 0x6D)
						return len == 4 ? (double)BitConverter.ToSingle(_b, at) : BitConverter.ToDouble(_b, at);
					if(type == 0x6F)
						return len == 4
							? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(_b, at)).AddMinutes(BitConverter.ToUInt16(_b, at + 2))
							: new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(_b, at)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(_b, at + 4) * 10 / 3.0));
					switch(len)
					{
						case 1: return (int)_b[at];
						case 2: return (int)BitConverter.ToInt16(_b, at);
						case 4: return BitConverter.ToInt32(_b, at);
						default: return BitConverter.ToInt64(_b, at);
					}
				}
			}
			// Other parameter types, such as decimal, money, date, datetime2, binary or
			// uniqueidentifier, give this error, while SQL Server accepts them. A non-Unicode
			// string is decoded as ISO-8859-1 whatever its collation, where SQL Server uses the
			// collation's code page.
			throw new SqlError(8016, "The stand-in does not read parameter type 0x" + type.ToString("X2") + ".");
		}
	}

	/// <summary>Builds the tokens of a reply (little-endian).</summary>
	class Tokens
	{
		readonly MemoryStream _m = new MemoryStream();
		public byte[] ToArray() { return _m.ToArray(); }
		public Tokens Bytes(params byte[] b) { _m.Write(b, 0, b.Length); return this; }
		public Tokens U16(int v) { return Bytes((byte)v, (byte)(v >> 8)); }
		public Tokens I32(int v) { return Bytes(BitConverter.GetBytes(v)); }
		public Tokens BVarChar(string s) { Bytes((byte)s.Length); return Bytes(Encoding.Unicode.GetBytes(s)); }

		public void Done(byte token, int status, int curCmd, long rows)
		{
			Bytes(token).U16(status).U16(curCmd).Bytes(BitConverter.GetBytes(rows));
		}

		public void Error(SqlError e)
		{
			string server = "STAND-IN";
			Bytes(0xAA).U16(4 + 1 + 1 + 2 + e.Message.Length * 2 + 1 + server.Length * 2 + 1 + 4);
			I32(e.Number).Bytes(1, 16).U16(e.Message.Length).Bytes(Encoding.Unicode.GetBytes(e.Message));
			BVarChar(server).Bytes(0).I32(1);
		}

		/// <summary>COLMETADATA (all columns nullable) and the rows.</summary>
		public void ResultSet(ResultSet rs)
		{
			Bytes(0x81).U16(rs.Cols.Length);
			foreach(Col c in rs.Cols)
			{
				I32(0).U16(1);
				switch(c.Type)
				{
					case 's': Bytes(0xE7).U16(8000).Bytes(0x09, 0x04, 0xD0, 0x00, 0x34); break;
					case 'i': Bytes(0x26, 4); break;
					case 'f': Bytes(0x6D, 8); break;
					default: Bytes(0x6F, 8); break;
				}
				BVarChar(c.Name);
			}
			foreach(object[] row in rs.Rows)
			{
				Bytes(0xD1);
				for(int i = 0; i < row.Length; i++)
				{
					object v = row[i];
					if(v == null)
					{
						if(rs.Cols[i].Type == 's') U16(0xFFFF); else Bytes(0);
						continue;
					}
					switch(rs.Cols[i].Type)
					{
						case 's':
							byte[] s = Encoding.Unicode.GetBytes((string)v);
							U16(s.Length).Bytes(s);
							break;
						case 'i': Bytes(4).I32((int)v); break;
						case 'f': Bytes(8).Bytes(BitConverter.GetBytes((double)v)); break;
						default:
							DateTime d = (DateTime)v;
							Bytes(8).I32((d.Date - new DateTime(1900, 1, 1)).Days).I32((int)Math.Round(d.TimeOfDay.TotalMilliseconds * 0.3));
							break;
					}
				}
			}
		}
	}
}
