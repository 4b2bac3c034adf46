/*
 * Computes a 16-bit CRC in place through a ref ushort the caller keeps. The caller resets it to
 * the 0xFFFF seed with CRC_ResetCRC, feeds bytes or multi-byte values, then reads the running
 * value. Multi-byte helpers feed the most significant byte first.
 */
using System;

namespace MelteTor.Common
{
    class ServoCRC
    {
        //Seed value for CRC
        private const ushort CRC_DS_SEED = 0xffff;
        
        internal static void CRC_AddByteArray(ref ushort pCrc, byte[] data, int size)
        {
            // Feeds data[0] through data[size-1]; a size of 0 leaves the CRC unchanged.
            for (int i = 0; i < size; i++)
                CRC_AddByte(ref pCrc, data[i]);
        }

        internal static void CRC_AddLong(ref ushort pCrc, UInt32 data)
        {
            CRC_AddByte(ref pCrc, (byte)((data >> 24) & 0xFF));
            CRC_AddByte(ref pCrc, (byte)((data >> 16) & 0xFF));
            CRC_AddByte(ref pCrc, (byte)((data >> 8) & 0xFF));
            CRC_AddByte(ref pCrc, (byte)((data) & 0xFF));
        }

        /// <summary>
        /// The top byte of data is ignored, so 0x12345678 feeds 0x34, 0x56, 0x78.
        /// </summary>
        internal static void CRC_Add3Bytes(ref ushort pCrc, UInt32 data)
        {
            CRC_AddByte(ref pCrc, (byte)((data >> 16) & 0xFF));
            CRC_AddByte(ref pCrc, (byte)((data >> 8) & 0xFF));
            CRC_AddByte(ref pCrc, (byte)((data) & 0xFF));
        }

        internal static void CRC_AddWord(ref ushort pCrc, UInt16 data)
        {
            CRC_AddByte(ref pCrc, (byte)((data >> 8) & 0xFF));
            CRC_AddByte(ref pCrc, (byte)((data) & 0xFF));
        }

        /// <summary>
        /// This is a table-free update for polynomial 0x1021. quick mixes the CRC's high byte with
        /// the input, and tmp folds in its upper nibble. XOR-ing tmp, tmp&lt;&lt;5 and
        /// tmp&lt;&lt;12 (5, then 7 more) applies the shifted polynomial terms.
        /// </summary>
        internal static void CRC_AddByte(ref ushort pCrc, byte data)
        {
             ushort quick ;
             ushort tmp;
             ushort   crc = pCrc;

             quick = (ushort)((crc >> 8) ^ data);
             crc <<= 8;
             
             tmp = (ushort)((quick ^ (quick >> 4)));

             crc ^= tmp;
             tmp = (ushort)(tmp << 5);

             crc ^= tmp;
             tmp = (ushort)(tmp << 7);

             crc ^= tmp;
             pCrc =  crc;
            
        }

        internal static void CRC_ResetCRC(ref ushort pCrc)
        {
            pCrc = CRC_DS_SEED;
         }
    }

}
