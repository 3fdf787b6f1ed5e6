/*
 * Creates DBX_GameImage.dbx in the given folder and writes its header integer right away. Each
 * WriteLine call appends one row. Save closes the writer, so no row written after Save reaches the
 * file.
 */
using System.IO;

namespace DreamDivers_2
{
	public class DBXWriter_GameImage
	{
		private BinaryWriter m_binW;
		public DBXWriter_GameImage(string pFolderPath)
		{
			// File.Create truncates any existing file at this path, so each writer starts the
			// table empty.
			m_binW = new BinaryWriter(File.Create(System.IO.Path.Combine(pFolderPath, "DBX_GameImage.dbx")));
			// This header is the integer DBXReader_GameImage reads first and hands to every row
			// constructor.
			m_binW.Write(DBXRow_GameImage.ExpectedColumnCount);
		}
		public void Save()
		{
			m_binW.Close();
		}

		/// <summary>
		/// Writes the eight fields per row that DBXRow_GameImage reads, width and height last.
		/// </summary>
		public void WriteLine(string imageName, string tileSetName, int xOnTileset, int yOnTileset, int xRotCenter, int yRotCenter, int width, int height)
		{
			m_binW.Write(imageName);
			m_binW.Write(tileSetName);
			m_binW.Write(xOnTileset);
			m_binW.Write(yOnTileset);
			m_binW.Write(xRotCenter);
			m_binW.Write(yRotCenter);
			m_binW.Write(width);
			m_binW.Write(height);

		}
	}
}
