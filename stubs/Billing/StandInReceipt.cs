// Stand-in for the store's receipt signature: the billing stand-in signs the receipt of a purchase that a test made paid
// with a key that only it and the stand-in server share (this file is built into both, stubs/Plugins.csproj and
// stubs/Server/Server.csproj); the server grants a store purchase only for a receipt signed so.
using System;
using System.Security.Cryptography;
using System.Text;

internal static class StandInReceipt
{
	static readonly byte[] Key = Encoding.UTF8.GetBytes("PriveFen stand-in billing key");

	public static string Sign(string receipt) => Convert.ToBase64String(HMACSHA256.HashData(Key, Encoding.UTF8.GetBytes(receipt)));
}
