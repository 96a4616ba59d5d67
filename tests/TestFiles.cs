/*
 * Creates the named signal files, empty unless rewritten, in the SDF folder beside the driver's
 * assembly, and deletes them on Dispose.
 */
using System;
using System.IO;

namespace RALDETRO_MODS.Tests
{
	/// <summary>
	/// Signal files in the SDF folder beside the driver, removed on Dispose.
	/// </summary>
	sealed class TestFiles : IDisposable
	{
		public static readonly string DriverDirectory =
			Path.GetDirectoryName( typeof( ComSystem.Drivers.RALDETRO_MODS.DriverProperty ).Assembly.Location );
		public static readonly string SignalDirectory = Path.Combine( DriverDirectory, "SDF" );

		readonly string[] m_names;

		public TestFiles( params string[] names )
		{
			m_names = names;
			Directory.CreateDirectory( SignalDirectory );
			foreach( string name in names )
				Write( name, "" );
		}

		public void Write( string name, string text )
		{
			File.WriteAllText( Path.Combine( SignalDirectory, name ), text );
		}

		/// <summary>
		/// Only the names given at construction are deleted, and a file that is already gone is
		/// skipped without error.
		/// </summary>
		public void Dispose()
		{
			foreach( string name in m_names )
				File.Delete( Path.Combine( SignalDirectory, name ) );
		}
	}
}
