// The localised OnGUI menu of MainMenu and the rules of LangXmlConfig.
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;
using L = LangXmlConfig.Language;

public class LangTests
{
	[Fact]
	public void EscapeOpensMenuWhoseLanguageListSwitchesCaptions()
	{
		// currentLanguage is static, so the test sets EN first and sets it back at the end for the
		// other tests.
		LangXmlConfig.currentLanguage = L.EN;
		Play.Fresh("Level4");
		Host.Key(KeyCode.Escape);
		Assert.Equal(new[] { "New Game", "Options", "Exit", "EN" }, Host.Captions());
		Host.Tap("EN");
		Assert.Equal(new[] { "EN", "FR", "RU" }, Host.Captions().GetRange(4, 3));
		Host.Tap("RU");
		Host.Frame();
		Assert.Equal(new[] { "Новая игра", "Настройки", "Выход", "RU" }, Host.Captions());
		LangXmlConfig.currentLanguage = L.EN;
	}

	[Fact]
	public void MarkersForWhatIsMissingAndTheFirstOfRepeatsStands()
	{
		Host.Output.Clear();
		LangXmlConfig lang = new LangXmlConfig(new MemoryStream(Encoding.UTF8.GetBytes("<l><label name='A'><translate lang='en' value='a'/><translate lang='DE' value='d'/><translate lang='EN' value='b'/><translate lang='RU' value='r'/></label><label name='a'><translate lang='FR' value='f'/></label></l>")));
		// Label and language names match regardless of case and the first of repeats stands: "a"
		// finds label A, whose lang 'en' entry beats the later 'EN'.
		Assert.Equal("a", lang.getLabel("a", L.EN));
		Assert.Equal("r", lang.getLabel("A", L.RU));
		// The second label 'a' repeats A and is dropped, so FR is missing and shows as #FR#; a
		// label that is missing shows its own name, as #b#.
		Assert.Equal("#FR#", lang.getLabel("a", L.FR));
		Assert.Equal("#b#", lang.getLabel("b", L.EN));
		// The DE entry is rejected with a logged message; Host.Output was cleared first, so only
		// this parse's messages count.
		Assert.True(Play.Logged("неправильно задан язык DE"));
	}

	[Fact]
	public void PathConstructorReadsTheFile()
	{
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "<l><label name='a'><translate lang='EN' value='x'/></label></l>");
		Assert.Equal("x", new LangXmlConfig(path).getLabel("a", L.EN));
		File.Delete(path);
	}
}
