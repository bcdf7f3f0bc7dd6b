/*
 * Writes exceptions as text to one log file per process run, in a Logs folder beside the entry
 * assembly, or beside the calling assembly when there is none.
 */
using System;
using System.IO;
using EnsCommon;
using System.Reflection;

namespace PeldeZa.Log
{
	public class LoggingService
	{

		private static readonly Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
		private static readonly string StartupPath = Path.GetDirectoryName(assembly.Location);
		/// <summary>
		/// Evaluated once at type initialization, so every Write in a run targets the same
		/// timestamped file.
		/// </summary>
		private static readonly string StartupTime = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
		private static readonly string ExceptionLogPath = Path.Combine(StartupPath, $"Logs\\{StartupTime}.exceptions.log");

		public string GetExceptionLogDirectoryPath() => Path.Combine(StartupPath, "Logs");

		public void Write(Exception e)
		{
			LogService.Write(
				ExceptionLogPath,
				e.ToString()
		   );
		}
	}
}
