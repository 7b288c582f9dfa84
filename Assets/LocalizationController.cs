/*
 * Loads translated strings for the system language and maps base fonts to per-language fonts.
 * ReadLocalizationFile picks Localization_<language>.xml from streaming assets, for example
 * Localization_Russian.xml, and falls back to Localization.xml. AfterInitInstance parses the text
 * into key to value pairs and builds fontsRelate. GetStr and GetLocalFont return their argument
 * unchanged when no entry exists, so untranslated keys show as they are.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using System.Threading;

public class LocalizationController : Singleton<LocalizationController>
{
    // common
    #region Serialization class

    [Serializable]
    public class FontLocal
    {
        public Font font;
        [Serializable]
        public struct LFont
        {
            public string language;
            public Font font;
        }
        public LFont[] lFont;
    }

    #endregion

    // protected
    protected Dictionary<string, string> localStrs = new Dictionary<string, string>();

    protected string sysLanguage;
    [SerializeField]
    protected FontLocal[] fonts;

    protected Dictionary<Font, Font> fontsRelate = new Dictionary<Font, Font>();

    public string SysLanguage
    {
        get { return sysLanguage; }
        protected set { sysLanguage = value; }
    }
#region Private Methods

    private string fileLocals;

    private void ReadLocalizationFile()
    {
        SysLanguage = Application.systemLanguage.ToString();
		
		string Link = Path.Combine (Application.streamingAssetsPath, "Localization/Localization_" + SysLanguage + ".xml");
        try
        {
			ReadFileByPath(Link);

        }
	
        catch (Exception excpt)
        {
          
        }
        // A failed or empty language file leaves fileLocals null or empty, so the default file is
        // read; an exception from this second read is not caught.
        if (string.IsNullOrEmpty(fileLocals))
        {
		   Link = Path.Combine (Application.streamingAssetsPath, "Localization/Localization.xml");
            ReadFileByPath(Link);
        }
		
    }

    private void ReadFileByPath(string filePath)        
	{
		// URL-style paths, such as the streaming assets path on some platforms, cannot be read
		// with File; WWW is polled in 20 ms sleeps, blocking the calling thread until done.
		if (filePath.Contains ("://")) {
			WWW www = new WWW (filePath);
				while (!www.isDone) {
					Thread.Sleep (20);
				}
			fileLocals = www.text;
			www.Dispose ();
		} else {
			fileLocals = File.ReadAllText (filePath);
		}
    
	}
#endregion	
	#region MonoBehaviour
	
    public override void AfterInitInstance()
    {
        int dataCount = 0;
		ReadLocalizationFile();
		
        string[] dataLocals = fileLocals.Split('\n');
        for (int dLCounter = 0; dLCounter < dataLocals.Length; dLCounter++)
        {
            try
            {
                // Lines shorter than three characters and lines starting with // are skipped.
                if (dataLocals[dLCounter].Length < 3) continue;

                if (dataLocals[dLCounter].Length >= 2)
                {
                    if (dataLocals[dLCounter][0] == '/' && dataLocals[dLCounter][1] == '/') continue;
                }
                string[] data = new string[2];
                // The split is at the first '='; only the spaces of a " = " there belong to the separator.
                string line = dataLocals[dLCounter];
                int pos = line.IndexOf('=');
                // Example: "hello = world" has pos 6 with spaces at 5 and 7, so gap is 1, giving
                // key "hello" and value "world"; "a=b" gives gap 0, key "a", value "b". A line
                // without '=' has pos -1, Substring throws, and the catch skips the line.
                int gap = (pos > 0 && pos + 1 < line.Length && line[pos - 1] == ' ' && line[pos + 1] == ' ') ? 1 : 0;
                data[0] = line.Substring(0, pos - gap);
                data[1] = line.Substring(pos + 1 + gap);
                // A repeated key makes Add throw, so the first definition is kept and dataCount
                // does not count the repeat. The two characters backslash and n become a real
                // newline.
                localStrs.Add(data[0], data[1].Replace("\\n", "\n"));
                dataCount++;
            }
            catch (Exception e)
            {
            }
        }
        Debug.Log("LocalizationController: " + dataCount + " lines loaded");
        // For each base font, uses the entry matching SysLanguage, or the base font itself when
        // none matches.
        for (int i = 0; i < fonts.Length; i++)
        {
            Font font = null;
            for (int j = 0; j < fonts[i].lFont.Length; j++)
            {
                if (fonts[i].lFont[j].language == SysLanguage)
                {
                    font = fonts[i].lFont[j].font;
                    break;
                }
            }
            if (font == null)
                font = fonts[i].font;
            fontsRelate.Add(fonts[i].font, font);
        }
	}

    private void Awake()
    {
        InitInstance();
    }


    #endregion

    #region Public Members

    public Font GetLocalFont(Font font)
    {
        Font newFont;
        if (fontsRelate.TryGetValue(font, out newFont))
        {
            return newFont;
        }
        else
        {
            return font;
        }
    }

    public string GetStr(string strID, string tag)
    {
        // Example: GetStr("lvl_{*}", "5") looks up "lvl_5"; the substituted id is returned when no
        // translation exists.
        if (strID.Length > 3 && strID[strID.Length - 1] == '}')
        {
            strID = strID.Replace("{*}", tag);
        }
        string str;
        if (localStrs.TryGetValue(strID, out str) == false) return strID;
        else return str;
    }
    public string GetStr(string strID)
    {
        string str;
        if (localStrs.TryGetValue(strID, out str) == false) return strID;
        else return str;
    }
	#endregion

}
