// Stand-in for Microsoft SQL Server: reading typed RPC parameter values and writing result sets
// (COLMETADATA and ROW tokens) in TDS, for the types ProduceStatistic uses.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    /// <summary>
    /// TDS 的值读写
    /// </summary>
    internal static class TdsValues
    {
        /// <summary>
        /// 读一个带 TYPE_INFO 的参数值
        /// </summary>
        public static object Read(BinaryReader pReader)
        {
            byte pType = pReader.ReadByte();
            switch (pType)
            {
                case 0x1F: return null;
                case 0x32: return pReader.ReadByte() != 0;
                case 0x38: return pReader.ReadInt32();
                case 0x7F: return pReader.ReadInt64();
                case 0x3B: return pReader.ReadSingle();
                case 0x3E: return pReader.ReadDouble();
                case 0x26: case 0x68: case 0x6D:
                    {
                        pReader.ReadByte();
                        int pLength = pReader.ReadByte();
                        if (pLength == 0) return null;
                        if (pType == 0x68) return pReader.ReadByte() != 0;
                        if (pType == 0x6D) return pLength == 4 ? (object)pReader.ReadSingle() : pReader.ReadDouble();
                        switch (pLength)
                        {
                            case 1: return (int)pReader.ReadByte();
                            case 2: return (int)pReader.ReadInt16();
                            case 4: return pReader.ReadInt32();
                            default: return pReader.ReadInt64();
                        }
                    }
                case 0xE7: case 0xEF: case 0xA5: case 0xAD:
                    {
                        bool pIsText = pType == 0xE7 || pType == 0xEF;
                        ushort pMaxLength = pReader.ReadUInt16();
                        if (pIsText) pReader.ReadBytes(5);
                        byte[] pBytes;
                        if (pMaxLength == 0xFFFF)
                        {
                            pBytes = ReadPlp(pReader);
                        }
                        else
                        {
                            ushort pLength = pReader.ReadUInt16();
                            pBytes = pLength == 0xFFFF ? null : pReader.ReadBytes(pLength);
                        }
                        if (pBytes == null) return null;
                        return pIsText ? (object)Encoding.Unicode.GetString(pBytes) : pBytes;
                    }
                case 0x22: case 0x63:
                    {
                        pReader.ReadInt32();
                        if (pType == 0x63) pReader.ReadBytes(5);
                        int pLength = pReader.ReadInt32();
                        if (pLength == -1) return null;
                        byte[] pBytes = pReader.ReadBytes(pLength);
                        return pType == 0x63 ? (object)Encoding.Unicode.GetString(pBytes) : pBytes;
                    }
                default:
                    // Any other parameter type, such as datetime or decimal, is refused here, and
                    // Rpc turns that into an error reply; SQL Server accepts these types.
                    throw new NotSupportedException("不支持的参数类型 0x" + pType.ToString("X2"));
            }
        }

        private static byte[] ReadPlp(BinaryReader pReader)
        {
            ulong pTotal = pReader.ReadUInt64();
            if (pTotal == ulong.MaxValue) return null;
            MemoryStream pData = new MemoryStream();
            for (uint pChunk = pReader.ReadUInt32(); pChunk != 0; pChunk = pReader.ReadUInt32())
            {
                byte[] pBytes = pReader.ReadBytes((int)pChunk);
                pData.Write(pBytes, 0, pBytes.Length);
            }
            return pData.ToArray();
        }

        /// <summary>
        /// 列的 TDS 类型：0x26 int、0x6D float、0x68 bit、0xE7 nvarchar(max)、0xA5 varbinary(max)
        /// </summary>
        private static void ColumnType(SqliteDataReader pReader, int pCol, out byte pType, out byte pLength)
        {
            // The type is guessed from substrings of SQLite's declared column type, and failing
            // that from the reader's field type. SQL Server sends each column's real declared
            // type.
            string pDecl = (pReader.GetDataTypeName(pCol) ?? string.Empty).ToLowerInvariant();
            Type pFieldType = pReader.GetFieldType(pCol);
            pLength = 0;
            if (pDecl.Contains("char") || pDecl.Contains("text")) pType = 0xE7;
            else if (pDecl.Contains("bigint")) { pType = 0x26; pLength = 8; }
            else if (pDecl.Contains("int")) { pType = 0x26; pLength = 4; }
            else if (pDecl.Contains("real")) { pType = 0x6D; pLength = 4; }
            else if (pDecl.Contains("float") || pDecl.Contains("double")) { pType = 0x6D; pLength = 8; }
            else if (pDecl.Contains("bit")) { pType = 0x68; pLength = 1; }
            else if (pDecl.Contains("image") || pDecl.Contains("binary") || pDecl.Contains("blob")) pType = 0xA5;
            else if (pFieldType == typeof(long) || pFieldType == typeof(int)) { pType = 0x26; pLength = 8; }
            else if (pFieldType == typeof(double) || pFieldType == typeof(float)) { pType = 0x6D; pLength = 8; }
            else if (pFieldType == typeof(byte[])) pType = 0xA5;
            else pType = 0xE7;
        }

        /// <summary>
        /// 写出一个结果集（COLMETADATA 与各 ROW），返回行数
        /// </summary>
        public static long WriteResultSet(SqliteDataReader pReader, MemoryStream pOut, byte[] pCollation)
        {
            int pCount = pReader.FieldCount;
            byte[] pTypes = new byte[pCount];
            byte[] pLengths = new byte[pCount];
            BinaryWriter pWriter = new BinaryWriter(pOut);
            pWriter.Write((byte)0x81);
            pWriter.Write((ushort)pCount);
            for (int i = 0; i < pCount; i++)
            {
                ColumnType(pReader, i, out pTypes[i], out pLengths[i]);
                pWriter.Write(0u);
                // Every column is flagged nullable with user type 0, and text and binary always go
                // out as max types whatever their declared length, unlike SQL Server.
                pWriter.Write((ushort)0x0001);
                pWriter.Write(pTypes[i]);
                if (pTypes[i] == 0xE7 || pTypes[i] == 0xA5)
                {
                    pWriter.Write((ushort)0xFFFF);
                    if (pTypes[i] == 0xE7) pWriter.Write(pCollation);
                }
                else
                {
                    pWriter.Write(pLengths[i]);
                }
                pWriter.Flush();
                TdsSession.BVarChar(pOut, pReader.GetName(i));
            }
            long pRows = 0;
            while (pReader.Read())
            {
                pWriter.Write((byte)0xD1);
                for (int i = 0; i < pCount; i++)
                {
                    object pValue = pReader.GetValue(i);
                    if (pTypes[i] == 0xE7 || pTypes[i] == 0xA5)
                    {
                        if (pValue == DBNull.Value)
                        {
                            pWriter.Write(ulong.MaxValue);
                            continue;
                        }
                        byte[] pBytes = pValue as byte[];
                        if (pBytes == null || pTypes[i] == 0xE7)
                            pBytes = Encoding.Unicode.GetBytes(pBytes != null ? Encoding.UTF8.GetString(pBytes) : Convert.ToString(pValue, CultureInfo.InvariantCulture));
                        pWriter.Write((ulong)pBytes.Length);
                        if (pBytes.Length > 0)
                        {
                            pWriter.Write((uint)pBytes.Length);
                            pWriter.Write(pBytes);
                        }
                        pWriter.Write(0u);
                    }
                    else if (pValue == DBNull.Value)
                    {
                        pWriter.Write((byte)0);
                    }
                    else
                    {
                        pWriter.Write(pLengths[i]);
                        if (pTypes[i] == 0x68) pWriter.Write(Convert.ToBoolean(pValue));
                        else if (pTypes[i] == 0x6D && pLengths[i] == 4) pWriter.Write(Convert.ToSingle(pValue));
                        else if (pTypes[i] == 0x6D) pWriter.Write(Convert.ToDouble(pValue));
                        else if (pLengths[i] == 4) pWriter.Write(Convert.ToInt32(pValue));
                        else pWriter.Write(Convert.ToInt64(pValue));
                    }
                }
                pRows++;
            }
            pWriter.Flush();
            return pRows;
        }
    }
}
