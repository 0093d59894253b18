/*
 * Decrypts text read from a stream by XOR-ing each byte with a repeating ASCII key and decoding
 * the result as UTF-16. EncryptDataStreamInit must be called first to set the key and its starting
 * offset; FileReadString advances that offset, so consecutive reads continue one key cycle.
 */
using System.IO;
using System.Text;

namespace GalrovioEncription
{
    public class Encryption
    {
        public bool b_BypassEncr;
        byte[] bKey;
        int iKeyPos;

        public void EncryptDataStreamInit(string sKey, int iStart)
        {
            bKey = Encoding.ASCII.GetBytes(sKey);
            iKeyPos = iStart;
        }//EncryptDataStreamInit

        public string FileReadString(FileStream fs, int iBytes)
        {
            byte[] bData = new byte[iBytes];
            // At end of stream fewer than iBytes may be read, and only those bytes are decoded.
            int iRead = fs.ReadAtLeast(bData, iBytes, false);
            if (!b_BypassEncr)
            {
                for (int i = 0; i < iRead; i++)
                {
                    // With a 4-byte key and start 5, the first byte uses key byte 1.
                    bData[i] = (byte)(bData[i] ^ bKey[iKeyPos % bKey.Length]);
                    iKeyPos++;
                }
            }
            return Encoding.Unicode.GetString(bData, 0, iRead);
        }//FileReadString

    }//class
}//namespace
