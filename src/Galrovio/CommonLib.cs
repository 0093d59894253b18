/*
 * Reads the header of a file through the Encryption reader. Both methods skip two leading bytes,
 * read an 80-unit header string, turn null characters into spaces and split it on spaces. One
 * returns the third header field as a float. The other reads four more strings whose lengths come
 * from header fields and returns a field of the last one. Both return 0 if the file is missing or
 * the header has fewer than eight fields.
 */
using System;
using GalrovioEncription;
using System.IO;

namespace Galrovio
{
    public class CommonLib
    {
        public float OnGetMockTestVerNo(string sFileName)
        {
            float fRetVal = 0;
            if (!File.Exists(sFileName))
                return 0;
            string[] strVals;

            using (FileStream fr = new FileStream(sFileName, FileMode.Open, FileAccess.Read))
            {
                byte[] bSkip = new byte[2];
                // The two bytes are discarded so that the header read starts after them.
                fr.Read(bSkip, 0, 2);
                Encryption enc = new Encryption();
                enc.EncryptDataStreamInit("ENCRYPTION_KEY_PLACEHOLDER", 5);
                enc.b_BypassEncr = false;
                string strChar = enc.FileReadString(fr, 80);
                // Null padding becomes spaces so that Split separates the fields; runs of nulls
                // yield empty entries, which still count toward the eight-field check.
                strChar = strChar.Replace('\0', ' ');
                strVals = strChar.Split(' ');
                if(strVals.Length < 8)
                    return 0;
                // InvariantCulture makes a value such as "1.5" parse the same way whatever the
                // system locale is.
                fRetVal = float.Parse(strVals[2], System.Globalization.CultureInfo.InvariantCulture);

            }//using

            return fRetVal;
        }//OnGetMockTestVerNo

        public int OnGetQBankLangauge(string sFileName)
        {
            int nRetVal = 0;

            if (!File.Exists(sFileName))
                return 0;

            string[] strVals;

            using (FileStream fr = new FileStream(sFileName, FileMode.Open, FileAccess.Read))
            {
                byte[] bSkip = new byte[2];
                fr.Read(bSkip, 0, 2);
                Encryption enc = new Encryption();
                enc.EncryptDataStreamInit("ENCRYPTION_KEY_PLACEHOLDER", 5);
                enc.b_BypassEncr = false;
                string strChar = enc.FileReadString(fr, 80);

                strChar = strChar.Replace('\0', ' ');
                strVals = strChar.Split(' ');

                if (strVals.Length < 8)
                    return 0;


                int iLen1 = Convert.ToInt32(strVals[0]);
                int iLen2 = Convert.ToInt32(strVals[1]);
                Convert.ToInt32(strVals[2]);
                int iLen3 = Convert.ToInt32(strVals[3]);
                int iLen4 = Convert.ToInt32(strVals[4]);
                Convert.ToInt32(strVals[5]);
                int iflag = Convert.ToInt32(strVals[6]);
                int iMaxLevel = Convert.ToInt32(strVals[7]);

                // If any of these fields is above 1000, the method returns 0 before any further
                // reads.
                if (iLen1 > 1000 || iLen2 > 1000 || iLen3 > 1000 || iLen4 > 1000 || iflag > 1000 || iMaxLevel > 1000)
                    return 0;
                
                // Each string takes (length + 1) * 2 units from the stream, so a length of 10
                // reads 22, and only the first 10 characters are kept. The reads must stay in this
                // order because each one advances the stream.
                strChar = enc.FileReadString(fr, (iLen1 + 1) * 2);
                strChar = strChar.Substring(0, iLen1);

                strChar = enc.FileReadString(fr, (iLen2 + 1) * 2);
                strChar = strChar.Substring(0, iLen2);

                strChar = enc.FileReadString(fr, (iLen3 + 1) * 2);
                strChar = strChar.Substring(0, iLen3);

                strChar = enc.FileReadString(fr, (iLen4 + 1) * 2);
                strChar = strChar.Substring(0, iLen4);

                strChar = strChar.Replace('\0', ' ');
                strVals = strChar.Split(' ');
                // Only the fourth string is split, and its fourth space-separated field is the
                // returned value.
                nRetVal = int.Parse(strVals[3]);

            }//using

            return nRetVal;
        }//OnGetQBankLangauge

    }//class
}//namespace
