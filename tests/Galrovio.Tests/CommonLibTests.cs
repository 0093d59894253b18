/*
 * Builds temporary files holding a byte-order mark and then UTF-16 text XOR-ed with a repeating
 * key, and checks that CommonLib's two readers return the expected numbers for valid files and 0
 * once a file is truncated or deleted.
 */
using System.IO;
using System.Text;
using Xunit;

namespace Galrovio.Tests
{
    public class CommonLibTests
    {
        CommonLib lib = new CommonLib();

        /// <summary>
        /// The header is padded with NULs to 40 characters, so the strings start 80 bytes into the
        /// data, or 82 bytes into the file.
        /// </summary>
        string OnWriteFile(string sHeader, string sStrings)
        {
            string sFileName = Path.GetTempFileName();
            byte[] bKey = Encoding.ASCII.GetBytes("ENCRYPTION_KEY_PLACEHOLDER");
            byte[] bData = Encoding.Unicode.GetBytes(sHeader.PadRight(40, '\0') + sStrings);
            // The key index starts at 5, so data byte 0 uses key byte 5 and the cycle wraps after
            // bKey.Length bytes.
            for (int i = 0; i < bData.Length; i++)
                bData[i] = (byte)(bData[i] ^ bKey[(5 + i) % bKey.Length]);
            using (FileStream fw = new FileStream(sFileName, FileMode.Create))
            {
                // The byte-order mark is written without XOR, ahead of the encoded data.
                fw.Write(new byte[] { 0xFF, 0xFE }, 0, 2);
                fw.Write(bData, 0, bData.Length);
            }//using
            return sFileName;
        }//OnWriteFile

        /// <summary>
        /// Keeps 10 bytes: the byte-order mark and the first 4 header characters.
        /// </summary>
        void OnCutFile(string sFileName)
        {
            using (FileStream fw = new FileStream(sFileName, FileMode.Open))
                fw.SetLength(10);
        }//OnCutFile

        [Fact]
        public void MockTestVerNo()
        {
            string sFileName = OnWriteFile("12 30 2.5 7 9 3 1 4", "");
            Assert.Equal(2.5f, lib.OnGetMockTestVerNo(sFileName));
            // The German culture writes decimals with a comma, so this checks that "2.5" is still
            // read as 2.5.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            Assert.Equal(2.5f, lib.OnGetMockTestVerNo(sFileName));
            OnCutFile(sFileName);
            Assert.Equal(0, lib.OnGetMockTestVerNo(sFileName));
            File.Delete(sFileName);
            Assert.Equal(0, lib.OnGetMockTestVerNo(sFileName));
        }//MockTestVerNo

        [Fact]
        public void QBankLangauge()
        {
            string sStrings = "Hello\0Math\0abc\01 2 3 7 x ENG\0";
            string sFileName = OnWriteFile("5 4 1 3 13 0 1 12", sStrings);
            Assert.Equal(7, lib.OnGetQBankLangauge(sFileName));
            File.Delete(sFileName);
            // Only the fifth header value changes, from 13 to 1001, and the expected result drops
            // to 0.
            sFileName = OnWriteFile("5 4 1 3 1001 0 1 12", sStrings);
            Assert.Equal(0, lib.OnGetQBankLangauge(sFileName));
            OnCutFile(sFileName);
            Assert.Equal(0, lib.OnGetQBankLangauge(sFileName));
            File.Delete(sFileName);
            Assert.Equal(0, lib.OnGetQBankLangauge(sFileName));
        }//QBankLangauge

    }//class
}//namespace
