/*
 * Declares managed entry points into the native MutaCore.dll so the GUI can drive the game core;
 * every call uses the cdecl convention, and results come back as int return values or through byte
 * buffers the caller supplies.
 */
using System.Runtime.InteropServices;

namespace MutaGui
{
	public class Itfc
	{
		/// <summary>
		/// The byte array is passed as a pointer to its first element, so native code writes
		/// straight into caller-owned memory; the caller must size it before calling.
		/// </summary>
		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int GetSaveGamePath([MarshalAs(UnmanagedType.LPArray)] byte[] path);

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int GetDataPath([MarshalAs(UnmanagedType.LPArray)] byte[] path);

		/// <summary>
		/// With no CharSet given, the string is marshalled as a null-terminated ANSI string.
		/// </summary>
		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int LoadGame(string filename);

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int SaveGame(string filename);

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int NewGame();

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int ResetGame();

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int Setup();

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int GetPlayerTemplate(int No, [MarshalAs(UnmanagedType.LPArray)] byte[] name);

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int GetSetting([MarshalAs(UnmanagedType.LPArray)] byte[] name);

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int SetSetting(int No, string name);

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int ProcessTurn(string action);

		[DllImport("MutaCore.dll", CallingConvention=CallingConvention.Cdecl)]
		public static extern int GenZoneInfo(int playerNo);
	}
}
