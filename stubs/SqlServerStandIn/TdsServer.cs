// Stand-in for Microsoft SQL Server, which can't be had here: a small TDS endpoint on 127.0.0.1 that
// System.Data.SqlClient talks to as it does to SQL Server, handing the SQL to a SQLite database file.
// Only what ProduceStatistic's SQL needs: PRELOGIN without encryption, LOGIN7 accepted for any login
// (no sign-in service is rebuilt), SQL batches, sp_executesql RPCs with named parameters, result sets
// typed from the columns' declared types, row counts, errors and attention.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// TDS 服务端：每个连接一个线程、一个 SQLite 连接
    /// </summary>
    public class TdsServer : IDisposable
    {
        private readonly TcpListener m_Listener;
        private readonly string m_ConnString;

        /// <summary>
        /// 在 127.0.0.1:pPort 上提供 pDbFile；文件不存在时先用 pSchemaFile 建表
        /// </summary>
        public TdsServer(int pPort, string pDbFile, string pSchemaFile)
        {
            bool pIsNew = !File.Exists(pDbFile);
            m_ConnString = "Data Source=" + pDbFile + ";Default Timeout=10";
            if (pIsNew && pSchemaFile != null)
            {
                using (SqliteConnection pConn = new SqliteConnection(m_ConnString))
                {
                    pConn.Open();
                    using (SqliteCommand pCmd = new SqliteCommand(File.ReadAllText(pSchemaFile), pConn))
                    {
                        pCmd.ExecuteNonQuery();
                    }
                }
            }
            m_Listener = new TcpListener(IPAddress.Loopback, pPort);
        }

        /// <summary>
        /// 开始接受连接
        /// </summary>
        public void Start()
        {
            m_Listener.Start();
            Thread pThread = new Thread(AcceptLoop);
            pThread.IsBackground = true;
            pThread.Start();
        }

        /// <summary>
        /// 停止接受连接
        /// </summary>
        public void Dispose()
        {
            m_Listener.Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient pClient = m_Listener.AcceptTcpClient();
                    Thread pThread = new Thread(delegate () { new TdsSession(pClient, m_ConnString).Run(); });
                    pThread.IsBackground = true;
                    pThread.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// 命令行：端口 数据库文件 [建表脚本]
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("用法: SqlServerStandIn.exe 端口 数据库文件 [建表脚本]");
                Environment.Exit(2);
            }
            TdsServer pServer = new TdsServer(int.Parse(args[0]), args[1], args.Length > 2 ? args[2] : null);
            pServer.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0] + " (" + args[1] + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// 一个客户端连接
    /// </summary>
    internal class TdsSession
    {
        private const int m_PacketSize = 4096;
        private static readonly byte[] m_Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        private readonly TcpClient m_Client;
        private readonly NetworkStream m_Stream;
        private readonly string m_ConnString;
        private uint m_TdsVersion = 0x74000004;

        public TdsSession(TcpClient pClient, string pConnString)
        {
            m_Client = pClient;
            m_Stream = pClient.GetStream();
            m_ConnString = pConnString;
        }

        public void Run()
        {
            try
            {
                using (SqliteConnection pConn = new SqliteConnection(m_ConnString))
                {
                    pConn.Open();
                    byte pType;
                    byte[] pMessage;
                    while ((pMessage = ReadMessage(out pType)) != null)
                    {
                        MemoryStream pOut = new MemoryStream();
                        switch (pType)
                        {
                            case 0x12: PreLogin(pOut); break;
                            case 0x10: Login(pMessage, pOut); break;
                            case 0x01: Batch(pConn, pMessage, pOut); break;
                            case 0x03: Rpc(pConn, pMessage, pOut); break;
                            // Attention gets an immediate DONE with the acknowledge bit. Each
                            // request has already run to completion before the next message is
                            // read, so nothing is cancelled here, unlike SQL Server, which stops
                            // the running batch.
                            case 0x06: Done(pOut, 0xFD, 0x0020, 0, 0); break;
                            default: Error(pOut, "不支持的 TDS 消息类型 " + pType); Done(pOut, 0xFD, 0x0002, 0, 0); break;
                        }
                        WriteMessage(pOut.ToArray());
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                m_Client.Close();
            }
        }

        #region 包的读写

        private byte[] ReadMessage(out byte pType)
        {
            MemoryStream pMessage = new MemoryStream();
            byte[] pHeader = new byte[8];
            pType = 0;
            while (true)
            {
                if (!ReadFull(pHeader, 8)) return null;
                pType = pHeader[0];
                int pLength = (pHeader[2] << 8) | pHeader[3];
                byte[] pBody = new byte[pLength - 8];
                if (!ReadFull(pBody, pBody.Length)) return null;
                pMessage.Write(pBody, 0, pBody.Length);
                if ((pHeader[1] & 0x01) != 0) return pMessage.ToArray();
            }
        }

        private bool ReadFull(byte[] pBuffer, int pCount)
        {
            int pRead = 0;
            while (pRead < pCount)
            {
                int n = m_Stream.Read(pBuffer, pRead, pCount - pRead);
                if (n <= 0) return false;
                pRead += n;
            }
            return true;
        }

        private void WriteMessage(byte[] pData)
        {
            int pOffset = 0;
            byte pPacketId = 1;
            do
            {
                int pChunk = Math.Min(m_PacketSize - 8, pData.Length - pOffset);
                bool pLast = pOffset + pChunk >= pData.Length;
                byte[] pPacket = new byte[pChunk + 8];
                pPacket[0] = 0x04;
                pPacket[1] = (byte)(pLast ? 0x01 : 0x00);
                pPacket[2] = (byte)(pPacket.Length >> 8);
                pPacket[3] = (byte)pPacket.Length;
                pPacket[6] = pPacketId++;
                Buffer.BlockCopy(pData, pOffset, pPacket, 8, pChunk);
                m_Stream.Write(pPacket, 0, pPacket.Length);
                pOffset += pChunk;
            } while (pOffset < pData.Length);
            m_Stream.Flush();
        }

        #endregion

        #region 登录

        /// <summary>
        /// The reply ignores the client's PRELOGIN contents and always reports one fixed version,
        /// whereas SQL Server reports its own.
        /// </summary>
        private static void PreLogin(MemoryStream pOut)
        {
            // VERSION, ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS
            byte[][] pValues = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int pOffset = pValues.Length * 5 + 1;
            for (int i = 0; i < pValues.Length; i++)
            {
                pOut.WriteByte((byte)i);
                pOut.WriteByte((byte)(pOffset >> 8));
                pOut.WriteByte((byte)pOffset);
                pOut.WriteByte(0);
                pOut.WriteByte((byte)pValues[i].Length);
                pOffset += pValues[i].Length;
            }
            pOut.WriteByte(0xFF);
            foreach (byte[] pValue in pValues) pOut.Write(pValue, 0, pValue.Length);
        }

        private void Login(byte[] pLogin, MemoryStream pOut)
        {
            m_TdsVersion = BitConverter.ToUInt32(pLogin, 4);
            if (m_TdsVersion > 0x74000004) m_TdsVersion = 0x74000004;
            string pDatabase = Encoding.Unicode.GetString(pLogin, BitConverter.ToUInt16(pLogin, 68), BitConverter.ToUInt16(pLogin, 70) * 2);
            // The database name from LOGIN7 is announced without any check that it exists, and an
            // empty name becomes master. SQL Server refuses a login to an unknown database. Here
            // every request goes to the one SQLite file regardless.
            EnvChange(pOut, 1, pDatabase.Length == 0 ? "master" : pDatabase);
            MemoryStream pToken = new MemoryStream();
            pToken.WriteByte(7);
            pToken.WriteByte(5);
            pToken.Write(m_Collation, 0, 5);
            pToken.WriteByte(0);
            WriteToken(pOut, 0xE3, pToken.ToArray());
            // The packet size is fixed at 4096 whatever the client asked for in LOGIN7, whereas
            // SQL Server grants the requested size.
            EnvChange(pOut, 4, m_PacketSize.ToString());
            pToken = new MemoryStream();
            pToken.WriteByte(1);
            byte[] pVersion = BitConverter.GetBytes(m_TdsVersion);
            Array.Reverse(pVersion);
            pToken.Write(pVersion, 0, 4);
            BVarChar(pToken, "Microsoft SQL Server");
            pToken.Write(new byte[] { 15, 0, 0x07, 0xD0 }, 0, 4);
            WriteToken(pOut, 0xAD, pToken.ToArray());
            Done(pOut, 0xFD, 0, 0, 0);
        }

        private static void EnvChange(MemoryStream pOut, byte pType, string pValue)
        {
            MemoryStream pToken = new MemoryStream();
            pToken.WriteByte(pType);
            BVarChar(pToken, pValue);
            BVarChar(pToken, string.Empty);
            WriteToken(pOut, 0xE3, pToken.ToArray());
        }

        #endregion

        #region 请求

        private static int SkipAllHeaders(byte[] pMessage)
        {
            return BitConverter.ToInt32(pMessage, 0);
        }

        private void Batch(SqliteConnection pConn, byte[] pMessage, MemoryStream pOut)
        {
            int pStart = SkipAllHeaders(pMessage);
            string pSql = Encoding.Unicode.GetString(pMessage, pStart, pMessage.Length - pStart);
            if (Execute(pConn, pSql, new Dictionary<string, object>(), pOut, 0xFD))
                Done(pOut, 0xFD, 0, 0, 0);
        }

        private void Rpc(SqliteConnection pConn, byte[] pMessage, MemoryStream pOut)
        {
            BinaryReader pReader = new BinaryReader(new MemoryStream(pMessage));
            pReader.BaseStream.Position = SkipAllHeaders(pMessage);
            ushort pNameLength = pReader.ReadUInt16();
            if (pNameLength == 0xFFFF)
                pReader.ReadUInt16();
            else
                pReader.ReadBytes(pNameLength * 2);
            pReader.ReadUInt16();
            List<KeyValuePair<string, object>> pParams = new List<KeyValuePair<string, object>>();
            try
            {
                while (pReader.BaseStream.Position < pMessage.Length)
                {
                    string pName = Encoding.Unicode.GetString(pReader.ReadBytes(pReader.ReadByte() * 2));
                    pReader.ReadByte();
                    pParams.Add(new KeyValuePair<string, object>(pName, TdsValues.Read(pReader)));
                }
            }
            catch (NotSupportedException pE)
            {
                Error(pOut, pE.Message);
                Done(pOut, 0xFE, 0x0002, 0, 0);
                return;
            }
            Dictionary<string, object> pBound = new Dictionary<string, object>();
            // Every RPC is run as sp_executesql, whatever procedure it names: parameter 0 is the
            // SQL, parameter 1 (the declarations) is dropped, and the rest are bound by name. SQL
            // Server would run the named procedure.
            for (int i = 2; i < pParams.Count; i++) pBound[pParams[i].Key] = pParams[i].Value;
            if (Execute(pConn, pParams.Count > 0 ? Convert.ToString(pParams[0].Value) : string.Empty, pBound, pOut, 0xFF))
            {
                WriteToken(pOut, 0x79, BitConverter.GetBytes(0), false);
                Done(pOut, 0xFE, 0, 0, 0);
            }
        }

        /// <summary>
        /// 执行 SQL，写出结果集与行数；出错时写出 ERROR 与最终的 DONE，返回 false
        /// </summary>
        private bool Execute(SqliteConnection pConn, string pSql, Dictionary<string, object> pParams, MemoryStream pOut, byte pDoneToken)
        {
            // T-SQL 把 'True'/'False' 隐式转为 bit
            pSql = Regex.Replace(pSql, "'(true|false)'", delegate (Match m) { return m.Groups[1].Value.ToLowerInvariant() == "true" ? "1" : "0"; }, RegexOptions.IgnoreCase);
            // Results are buffered and discarded if a later statement in the same request fails,
            // so the client sees only the error. SQL Server would already have sent the earlier
            // result sets.
            MemoryStream pResults = new MemoryStream();
            try
            {
                using (SqliteCommand pCmd = new SqliteCommand(pSql, pConn))
                {
                    foreach (KeyValuePair<string, object> pParam in pParams)
                        pCmd.Parameters.Add(new SqliteParameter(pParam.Key, pParam.Value ?? DBNull.Value));
                    using (SqliteDataReader pReader = pCmd.ExecuteReader())
                    {
                        bool pHadResult = false;
                        do
                        {
                            if (pReader.FieldCount > 0)
                            {
                                pHadResult = true;
                                long pRows = TdsValues.WriteResultSet(pReader, pResults, m_Collation);
                                Done(pResults, pDoneToken, 0x0011, 0xC1, pRows);
                            }
                        } while (pReader.NextResult());
                        if (!pHadResult) Done(pResults, pDoneToken, 0x0011, 0xC3, Math.Max(pReader.RecordsAffected, 0));
                    }
                }
            }
            catch (Exception pE)
            {
                Error(pOut, pE.Message);
                Done(pOut, pDoneToken == 0xFF ? (byte)0xFE : (byte)0xFD, 0x0002, 0, 0);
                return false;
            }
            pResults.WriteTo(pOut);
            return true;
        }

        #endregion

        #region 令牌

        internal static void BVarChar(Stream pOut, string pValue)
        {
            pOut.WriteByte((byte)pValue.Length);
            byte[] pBytes = Encoding.Unicode.GetBytes(pValue);
            pOut.Write(pBytes, 0, pBytes.Length);
        }

        private static void WriteToken(MemoryStream pOut, byte pToken, byte[] pBody, bool pWithLength = true)
        {
            pOut.WriteByte(pToken);
            if (pWithLength) pOut.Write(BitConverter.GetBytes((ushort)pBody.Length), 0, 2);
            pOut.Write(pBody, 0, pBody.Length);
        }

        private static void Done(MemoryStream pOut, byte pToken, ushort pStatus, ushort pCurCmd, long pRows)
        {
            pOut.WriteByte(pToken);
            pOut.Write(BitConverter.GetBytes(pStatus), 0, 2);
            pOut.Write(BitConverter.GetBytes(pCurCmd), 0, 2);
            pOut.Write(BitConverter.GetBytes(pRows), 0, 8);
        }

        private static void Error(MemoryStream pOut, string pMessage)
        {
            MemoryStream pToken = new MemoryStream();
            pToken.Write(BitConverter.GetBytes(50000), 0, 4);
            pToken.WriteByte(1);
            pToken.WriteByte(16);
            pToken.Write(BitConverter.GetBytes((ushort)pMessage.Length), 0, 2);
            byte[] pText = Encoding.Unicode.GetBytes(pMessage);
            pToken.Write(pText, 0, pText.Length);
            BVarChar(pToken, "SqlServerStandIn");
            BVarChar(pToken, string.Empty);
            pToken.Write(BitConverter.GetBytes(1), 0, 4);
            WriteToken(pOut, 0xAA, pToken.ToArray());
        }

        #endregion
    }
}
