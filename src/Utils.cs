/*
 * Helper functions for MD5 hex digests and for seconds elapsed since a fixed 1970 point.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public static class Utils
{
public static string GetMD5(string str)
{
MD5 md = MD5.Create();
byte[] hash = md.ComputeHash(Encoding.UTF8.GetBytes(str));
// The result is 32 uppercase hex characters.
return Utils.GetbyteToString(hash).ToUpper();
}

private static string GetbyteToString(byte[] data)
{
StringBuilder stringBuilder = new StringBuilder();
for (int i = 0; i < data.Length; i++)
{
// "x2" always writes two lowercase digits per byte, so 0x0A becomes "0a".
stringBuilder.Append(data[i].ToString("x2"));
}
return stringBuilder.ToString();
}

public static ulong GetDateTime(DateTime timeTemp)
{
ulong result = 0UL;
try
{
// Only Ticks are compared, so the DateTime Kind is ignored. Fractions of a second are dropped, and
// on an exception the method logs it and returns 0.
DateTime epoch = new DateTime(1970, 1, 1, 8, 0, 0);
TimeSpan timeSpan = new TimeSpan(timeTemp.Ticks - epoch.Ticks);
result = (ulong)timeSpan.TotalSeconds;
}
catch (Exception ex)
{
Debug.Log("时间转换成秒数-Exception:" + ex);
}
return result;
}
}
