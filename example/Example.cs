/*
 * Prints what the library returns for the first two command-line arguments.
 */
#:project ../src/Galrovio
using System;
using Galrovio;

CommonLib lib = new CommonLib();
Console.WriteLine(lib.OnGetMockTestVerNo(args[0]));
Console.WriteLine(lib.OnGetQBankLangauge(args[1]));
