/*
 * Draws a localized main menu with Unity's immediate-mode GUI, loading the language XML from a
 * text resource named language into memory. On every OnGUI pass, each of the three captions is
 * looked up through getLabel with the shared current language. A language button toggles a list
 * whose buttons set that language and close the list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Menu : MonoBehaviour
{
    private LangXmlConfig langXmlConfig;
    private Boolean isShowPopupLang = false;

    // Use this for initialization
    void Start()
    {
        TextAsset textAsset = Resources.Load("language") as TextAsset;
        MemoryStream memStream = new MemoryStream(textAsset.bytes);
        langXmlConfig = new LangXmlConfig(memStream);
    }

    void OnGUI()
    {
        // A 300-pixel-wide group centred horizontally; the button rects below are relative to it.
        GUI.BeginGroup(new Rect(Screen.width / 2 - 150, 0, 300, 2000));
        if (GUI.Button(new Rect(0, 150, 256, 35), langXmlConfig.getLabel("form.1.newgame", LangXmlConfig.currentLanguage))) {
            Debug.Log("New Game");
        }
        if (GUI.Button(new Rect(0, 200, 256, 35), langXmlConfig.getLabel("form.1.options", LangXmlConfig.currentLanguage)))
        {
            Debug.Log("Options");
        }
        if (GUI.Button(new Rect(0, 250, 256, 35), langXmlConfig.getLabel("form.1.exit", LangXmlConfig.currentLanguage)))
        {
            Debug.Log("Exit");
        }
        if (GUI.Button(new Rect(0, 300, 100, 25), LangXmlConfig.currentLanguage.ToString()))
        {
            isShowPopupLang = !isShowPopupLang;
        }
        if (isShowPopupLang)
        {
            int i = 0;
            foreach(KeyValuePair<string,LangXmlConfig.Language> key in langXmlConfig.LangType){
                // Rows step down by 50 pixels from 350, so the third language sits at y 450.
                if (GUI.Button(new Rect(0, 350 + i * 50, 256, 35), key.Key))
                {
                    LangXmlConfig.currentLanguage = key.Value;
                    isShowPopupLang = false;
                }
                i++;
            }
        }
        GUI.EndGroup();
    }
}
