/*
 * Holds localized strings read from an XML document of label elements, each with translate
 * children carrying lang and value attributes. The constructors only store the raw bytes and build
 * the name-to-language map. Parsing waits for the first getLabel call, and runs again on any later
 * call while no label has been stored. Label lookups ignore case, and a missing label or
 * translation comes back as a visible #...# marker instead of an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class LangXmlConfig
{
    public enum Language
    {
        EN, FR, RU
    }

    /// <summary>
    /// Shared by every instance; the menu reads it for each caption and overwrites it when a
    /// language is picked.
    /// </summary>
    public static Language currentLanguage = Language.EN;

    private MemoryStream _stream;
    /// <summary>
    /// Maps a lowercased label name to a Hashtable of Language to translated text.
    /// </summary>
    private Hashtable langHashtable = new Hashtable();
    private Dictionary<string, Language> langType = new Dictionary<string, Language>();

    public LangXmlConfig(String xmlLangFilePath)
    {
        using (FileStream fileStream = File.OpenRead(xmlLangFilePath))
        {
            MemoryStream memStream = new MemoryStream();
            memStream.SetLength(fileStream.Length);
            // The bytes go straight into the buffer instead of through Write, so the stream's
            // position stays at zero and the XML reader later starts from the first byte.
            fileStream.Read(memStream.GetBuffer(), 0, (Int32)fileStream.Length);
            _stream = memStream;
        }
        // Enum.GetValues yields EN, FR and RU, so LangType gets keys such as "FR" mapped to
        // Language.FR.
        foreach (Language l in Enum.GetValues(typeof(Language)))
        {
            langType.Add(l.ToString(), l);
        }
    }
    public LangXmlConfig(MemoryStream stream)
    {
        foreach (Language l in Enum.GetValues(typeof(Language)))
        {
            langType.Add(l.ToString(), l);
        }
        _stream = stream;
    }
    private void parseXmlLangFile()
    {
        try
        {
            XmlTextReader reader = new XmlTextReader(_stream);
            // With no resolver, DTDs and external entities are not fetched.
            reader.XmlResolver = null;
            // Indentation is skipped, so the node read right after an opening label tag is its
            // first translate element rather than a line break.
            reader.WhitespaceHandling = WhitespaceHandling.Significant;
            langHashtable.Clear();

            Hashtable translatedTable = new Hashtable();


            string langElemNode;
            string labelElemNode = null;
            string translatedTextAttribute = null;
            Language translatedLangAttribute;


            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element && "label".Equals(reader.Name, StringComparison.OrdinalIgnoreCase))
                {
                    // A label without a name attribute throws here, and the outer catch then ends
                    // the whole parse, keeping the labels already stored.
                    labelElemNode = reader.GetAttribute("name").ToLower();
                    translatedTable = new Hashtable();
                    // Stops at the first node not named translate, such as the closing label tag.
                    // A label without translations is stored with an empty table; a self-closing one
                    // reads nothing, so the next label is left to the outer loop.
                    bool emptyLabel = reader.IsEmptyElement;
                    while (!emptyLabel && reader.Read() && "translate".Equals(reader.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        // A translate element must be self-closing: a closing translate tag also
                        // passes the name check, has no lang attribute, and so throws here and
                        // ends the parse.
                        langElemNode = reader.GetAttribute("lang").ToUpper();
                        try
                        {
                            // An unknown name such as "de" throws ArgumentException, which skips
                            // only this translation.
                            translatedLangAttribute = (Language)Enum.Parse(typeof(Language), langElemNode, true);
                            translatedTextAttribute = reader.GetAttribute("value");
                            // When a language repeats within one label, the first value is kept
                            // and later ones are logged; a repeated label below likewise keeps its
                            // first table.
                            if (!translatedTable.ContainsKey(translatedLangAttribute))
                            {
                                translatedTable.Add(translatedLangAttribute, translatedTextAttribute);
                            }
                            else {
                                Debug.LogError(String.Format("Для метки {0} дублируется ключ {1}", labelElemNode, translatedLangAttribute));
                            }
                        }
                        catch (ArgumentException)
                        {
                            Debug.LogError(String.Format("Для метки {0} неправильно задан язык {1}. Перевод игнорируется!", labelElemNode, langElemNode));
                        }
                    }
                    if (!langHashtable.ContainsKey(labelElemNode)) {
                        langHashtable.Add(labelElemNode, translatedTable);
                    }
                    else
                    {
                        Debug.LogError(String.Format("Метка {0} дублируется!", labelElemNode));
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        if (langHashtable.Count == 0) {
            Debug.LogError("Языковой файл не содержит меток!");
        }
    }

    public string getLabel(String label, Language lang)
    {
        if (langHashtable.Count == 0)
        {
            parseXmlLangFile();
        }
        string labelNorm = label.ToLower();
        if (!langHashtable.ContainsKey(labelNorm))
        {
            Debug.LogError(String.Format("Метка {0} в языковом файле отсутствует!", labelNorm));
            // Returns the caller's own spelling, e.g. "Form.Exit" gives "#Form.Exit#", even though
            // the lookup used the lowercased form.
            return "#" + label + "#";
        }
        if (!((Hashtable)langHashtable[labelNorm]).ContainsKey(lang))
        {
            Debug.LogError(String.Format("Перевод метки {0} на язык {1} не найден!", label, lang));
            // Only the language is shown, e.g. "#FR#".
            return "#"+lang+"#";
        }
        return ((Hashtable)langHashtable[labelNorm])[lang].ToString();

    }
    public Dictionary<string, Language> LangType { 
        get
        {
            return langType;
        }
    }
}
