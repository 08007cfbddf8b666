using System;
using System.IO;
using UnityEngine;
using Xunit;

// Table loading and lookup (TableManager): Resources/Table/<TableName()>.txt, tab-separated, the
// first line names the row's fields, cells parsed into the field types, rows found by Key().
[Collection("Engine")]
public class OwnTableTests : IDisposable
{
	readonly string m_Root = Path.Combine(Path.GetTempPath(), "own-tables-" + Guid.NewGuid().ToString("N"));
	readonly string m_OldRoot = EngineHost.ResourcesRoot;

	public OwnTableTests()
	{
		Directory.CreateDirectory(Path.Combine(m_Root, "Table"));
		EngineHost.ResourcesRoot = m_Root;
	}

	public void Dispose()
	{
		EngineHost.ResourcesRoot = m_OldRoot;
		Directory.Delete(m_Root, true);
	}

	void Write(string table, string text) { File.WriteAllText(Path.Combine(m_Root, "Table", table + ".txt"), text); }

	[Fact]
	public void RowsAreParsedIntoTheirFieldsAndFoundByKey()
	{
		// Columns in another order than the fields, Windows line ends, an empty int cell, a blank line.
		Write("sound", "volume\tid\tresource\tloop\r\n0.5\t900\tmusic_login\t1\r\n\r\n1\t3\tbutton,click\t\r\n");
		SoundDataManager sounds = new SoundDataManager();

		SoundConfigData music = sounds.GetItem(900);
		Assert.Equal(("music_login", 0.5f, 1), (music.resource, music.volume, music.loop));
		Assert.Equal(("button,click", 0), (sounds.GetItem(3).resource, sounds.GetItem(3).loop));
		Assert.Null(sounds.GetItem(4));
		Assert.Equal(new[] { 900, 3 }, Array.ConvertAll(sounds.GetAllItem(), r => r.id));
	}

	[Fact]
	public void TheGameReadsRowsInFileOrder()
	{
		// The loading screen's tips: ids in file order, 0 meaning no tip.
		Write("prompt", "ID\tprompt\n5\tfirst\n0\tnone\n2\tsecond\n");
		Assert.Equal(new[] { 5, 2 }, new PromptDataManager().GetAllID());
	}

	[Fact]
	public void AMissingTableHasNoRows()
	{
		SoundDataManager sounds = new SoundDataManager();
		Assert.Null(sounds.GetItem(900));
		Assert.Empty(sounds.GetAllItem());
	}
}
