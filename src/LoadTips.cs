/*
 * Loads tip facts from an XML TextAsset, sorts them into per-difficulty pools, and deals them out
 * at random without repeats, saving what remains of each pool through GameData so a later session
 * carries on where it stopped. LoadTipsData must run before Init, because Init walks a_allFacts
 * and in_facts; GetFactData then draws from the pools Init filled. The master pool spans every
 * fact, while the other four hold only facts of the matching mode. The inherited atlas loader
 * supplies subtextures, which FindTextureByType searches to expose the rects of an image.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

public class LoadTips : LoadTextureAtlas
{
    /// <summary>
    /// File names that can be passed to FindTextureByType, which compares them exactly against
    /// atlas entry names.
    /// </summary>
    public const string CARA = "ui_tipfact_cara.png";
    public const string DANCY = "ui_tipfact_dancy.png";
    public const string FAIRCHILD = "ui_tipfact_fairchild.png";
    public const string NUGGET = "ui_tipfact_gold_nugget.png";
    public const string GRAPEFRUIT = "ui_tipfact_grapefruit.png";
    public const string HONEY = "ui_tipfact_honey.png";
    public const string KEYLIME = "ui_tipfact_keylimes.png";
    public const string LEMON = "ui_tipfact_lemon.png";
    public const string MELOGOLD = "ui_tipfact_melogold.png";
    public const string MAYERLEMON = "ui_tipfact_meyer_lemon.png";
    public const string MINNEOLA = "ui_tipfact_minneola.png";
    public const string MORO = "ui_tipfact_moro.png";
    public const string MURCOTT = "ui_tipfact_murcott.png";
    public const string NAVEL = "ui_tipfact_navel.png";
    public const string ORLANDO = "ui_tipfact_orlando.png";
    public const string PERSIANLIME = "ui_tipfact_persian_lime.png";
    public const string PIXIE = "ui_tipfact_pixie.png";
    public const string PUMMELO = "ui_tipfact_pummelo.png";
    public const string RIOSTAR = "ui_tipfact_tx_riostar.png";
    public const string ROYAL = "ui_tipfact_royals.png";
    public const string SATSUMA = "ui_tipfact_satsuma.png";
    public const string SHASTAGOLD = "ui_tipfact_shasta.png";
    public const string SWEETIE = "ui_tipfact_sweetie.png";
    public const string VALENCIA = "ui_tipfact_valencia.png";

    /// <summary>
    /// Result of the last FindTextureByType match; both stay the zero rect until a name is found,
    /// and a later miss leaves the previous match in place.
    /// </summary>
    Rect r_rect = new Rect(0f, 0f, 0f, 0f);
    Rect r_rectPixel = new Rect(0f, 0f, 0f, 0f);

    /// <summary>
    /// Undealt facts per difficulty; GetFactData removes from these and refills one when it
    /// empties.
    /// </summary>
    List<FruitFacts> a_beginnerFacts;
    List<FruitFacts> a_noviceFacts;
    List<FruitFacts> a_advancedFacts;
    List<FruitFacts> a_expertFacts;
    List<FruitFacts> a_masterFacts;

    /// <summary>
    /// Every fact in file order, each fact's index equal to its position; pools and saved strings
    /// refer to facts by that index.
    /// </summary>
    FruitFacts[] a_allFacts;

    int in_facts;

    static Dictionary<string, int> textureIndices = null;
    static Dictionary<string, int> pixelIndices = null;

    /// <summary>
    /// Creates empty pools only; they stay empty until LoadTipsData and then Init run.
    /// </summary>
    public LoadTips()
    {
        a_beginnerFacts = new List<FruitFacts>();
        a_noviceFacts = new List<FruitFacts>();
        a_advancedFacts = new List<FruitFacts>();
        a_expertFacts = new List<FruitFacts>();
        a_masterFacts = new List<FruitFacts>();
    }

    /// <summary>
    /// Rebuilds the pools from the comma-separated index lists saved in GameData: a non-empty list
    /// keeps just the listed facts, while an empty string means no saved progress and every fact of
    /// the pool's kind is added. For example, with tipNovice "3,7" only facts 3 and 7 enter the
    /// novice pool, and only if their mode is NOVICE. The pools are appended to, not cleared, so a
    /// second call adds the selected facts again.
    /// </summary>
    public void Init() {
        string[] beginnerList = new string[0];
        string[] noviceList = new string[0];
        string[] advancedList = new string[0];
        string[] expertList = new string[0];
        string[] masterList = new string[0];

        if (GameData.tipBeginner != string.Empty)
        {
            beginnerList = GameData.tipBeginner.Split(',');
        }
        if (GameData.tipNovice != string.Empty)
        {
            noviceList = GameData.tipNovice.Split(',');
        }
        if (GameData.tipAdvanced != string.Empty)
        {
            advancedList = GameData.tipAdvanced.Split(',');
        }
        if (GameData.tipExpert != string.Empty)
        {
            expertList = GameData.tipExpert.Split(',');
        }
        if (GameData.tipMaster != string.Empty)
        {
            masterList = GameData.tipMaster.Split(',');
        }

        for (int i = 0; i < in_facts; i++)
        {
            // The master pool takes facts of any mode, filtered only by the saved master list.
            if (masterList.Length > 0)
            {
                for (int m = 0; m < masterList.Length; m++)
                {
                    // An entry that is not an integer makes int.Parse throw; an index matching no
                    // fact adds nothing, and a repeated index adds the same fact twice.
                    if (int.Parse(masterList[m]) == a_allFacts[i].index)
                    {
                        a_masterFacts.Add(a_allFacts[i]);
                    }
                }
            }
            else
            {
                a_masterFacts.Add(a_allFacts[i]);
            }

            // A fact whose mode matches none of these cases, MASTER included, joins no pool but
            // the master one.
            switch (a_allFacts[i].mode)
            {
                case "BEGINNER":
                    if (beginnerList.Length > 0)
                    {
                        for (int m = 0; m < beginnerList.Length; m++)
                        {
                            if (int.Parse(beginnerList[m]) == a_allFacts[i].index)
                            {
                                a_beginnerFacts.Add(a_allFacts[i]);
                            }
                        }
                    }
                    else 
                    {
                        a_beginnerFacts.Add(a_allFacts[i]);
                    }
                    break;

                case "NOVICE":
                    if (noviceList.Length > 0)
                    {
                        for (int m = 0; m < noviceList.Length; m++)
                        {
                            if (int.Parse(noviceList[m]) == a_allFacts[i].index)
                            {
                                a_noviceFacts.Add(a_allFacts[i]);
                            }
                        }
                    }
                    else 
                    {
                        a_noviceFacts.Add(a_allFacts[i]);
                    }
                    break;

                case "ADVANCED":
                    if (advancedList.Length > 0)
                    {
                        for (int m = 0; m < advancedList.Length; m++)
                        {
                            if (int.Parse(advancedList[m]) == a_allFacts[i].index)
                            {
                                a_advancedFacts.Add(a_allFacts[i]);
                            }
                        }
                    }
                    else 
                    {
                        a_advancedFacts.Add(a_allFacts[i]);
                    }
                    break;

                case "EXPERT":
                    if (expertList.Length > 0)
                    {
                        for (int m = 0; m < expertList.Length; m++)
                        {
                            if (int.Parse(expertList[m]) == a_allFacts[i].index)
                            {
                                a_expertFacts.Add(a_allFacts[i]);
                            }
                        }
                    }
                    else 
                    {
                        a_expertFacts.Add(a_allFacts[i]);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Picks a random fact from the pool for mode, removes it so it stays unseen until the pool
    /// cycles, refills the pool once it empties, then writes the remaining indices back to GameData
    /// and saves. Integer Random.Range excludes its upper bound, so any position 0 to Count-1 can
    /// be picked. An empty pool makes the indexing throw; a mode outside the five cases returns a
    /// new blank FruitFacts.
    /// </summary>
    public FruitFacts GetFactData(string mode)
    {
        int random = 0;
        FruitFacts ff = new FruitFacts();
        string save = string.Empty;

        switch (mode)
        {
            case "BEGINNER":
                random = UnityEngine.Random.Range(0, a_beginnerFacts.Count);
                ff = a_beginnerFacts[random];
                a_beginnerFacts.RemoveAt(random);

                // Refilling right after the last draw means the saved string lists the whole pool
                // again rather than nothing. For example, pool [4, 9]: drawing 9 saves "4";
                // drawing 4 empties it, so every BEGINNER fact is added back and all their indices
                // are saved.
                if (a_beginnerFacts.Count <= 0)
                {
                    for (int i = 0; i < in_facts; i++)
                    {
                        if (a_allFacts[i].mode == mode)
                        {
                            a_beginnerFacts.Add(a_allFacts[i]);
                        }
                    }
                }

                // Serializes the pool as comma-separated indices, so facts 2, 5 and 8 give
                // "2,5,8", the form Init splits again.
                for (int z = 0; z < a_beginnerFacts.Count; z++)
                {
                    if (z == 0)
                    {
                        save += a_beginnerFacts[z].index.ToString();
                    }
                    else 
                    {
                        save = save + "," + a_beginnerFacts[z].index.ToString();
                    }
                }
                GameData.tipBeginner = save;
                break;
            // Same draw, refill and save steps as BEGINNER, against the novice pool and tipNovice.
            case "NOVICE":
                random = UnityEngine.Random.Range(0, a_noviceFacts.Count);
                ff = a_noviceFacts[random];
                a_noviceFacts.RemoveAt(random);

                if (a_noviceFacts.Count <= 0)
                {
                    for (int i = 0; i < in_facts; i++)
                    {
                        if (a_allFacts[i].mode == mode)
                        {
                            a_noviceFacts.Add(a_allFacts[i]);
                        }
                    }
                }
                for (int z = 0; z < a_noviceFacts.Count; z++)
                {
                    if (z == 0)
                    {
                        save += a_noviceFacts[z].index.ToString();
                    }
                    else 
                    {
                        save = save + "," + a_noviceFacts[z].index.ToString();
                    }
                }
                GameData.tipNovice = save;
                break;
            // Same steps again, for the advanced pool and tipAdvanced.
            case "ADVANCED":
                random = UnityEngine.Random.Range(0, a_advancedFacts.Count);
                ff = a_advancedFacts[random];
                a_advancedFacts.RemoveAt(random);

                if (a_advancedFacts.Count <= 0)
                {
                    for (int i = 0; i < in_facts; i++)
                    {
                        if (a_allFacts[i].mode == mode)
                        {
                            a_advancedFacts.Add(a_allFacts[i]);
                        }
                    }
                } 
                for (int z = 0; z < a_advancedFacts.Count; z++)
                {
                    if (z == 0)
                    {
                        save += a_advancedFacts[z].index.ToString();
                    }
                    else 
                    {
                        save = save + "," + a_advancedFacts[z].index.ToString();
                    }
                }
                GameData.tipAdvanced = save;
                break;
            // Same steps again, for the expert pool and tipExpert.
            case "EXPERT":
                random = UnityEngine.Random.Range(0, a_expertFacts.Count);
                ff = a_expertFacts[random];
                a_expertFacts.RemoveAt(random);

                if (a_expertFacts.Count <= 0)
                {
                    for (int i = 0; i < in_facts; i++)
                    {
                        if (a_allFacts[i].mode == mode)
                        {
                            a_expertFacts.Add(a_allFacts[i]);
                        }
                    }
                } 
                for (int z = 0; z < a_expertFacts.Count; z++)
                {
                    if (z == 0)
                    {
                        save += a_expertFacts[z].index.ToString();
                    }
                    else 
                    {
                        save = save + "," + a_expertFacts[z].index.ToString();
                    }
                }
                GameData.tipExpert = save;
                break;

            // Unlike the other modes, the master refill adds every fact regardless of mode,
            // matching how Init fills this pool.
            case "MASTER":
                random = UnityEngine.Random.Range(0, a_masterFacts.Count);
                ff = a_masterFacts[random];
                a_masterFacts.RemoveAt(random);

                if (a_masterFacts.Count <= 0)
                {
                    for (int i = 0; i < in_facts; i++)
                    {
                        a_masterFacts.Add(a_allFacts[i]);
                    }
                } 
                for (int z = 0; z < a_masterFacts.Count; z++)
                {
                    if (z == 0)
                    {
                        save += a_masterFacts[z].index.ToString();
                    }
                    else 
                    {
                        save = save + "," + a_masterFacts[z].index.ToString();
                    }
                }
                GameData.tipMaster = save;
                break;
        }

        // Runs for every mode value, even one that matched no case.
        GameData.SaveTipData();

        return ff;
    }

    /// <summary>
    /// Parses the tips XML into a_allFacts and in_facts, returning null on success or, after
    /// logging, the exception text. Each child of the first node needs a MODE attribute and at
    /// least two child elements: the first holds the image name, the second the tip text. If
    /// parsing fails partway, in_facts already holds the full count while later array slots stay
    /// null.
    /// </summary>
    public string LoadTipsData(string path)
    {
        try
        {
            textAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;

            assetStream = new MemoryStream(textAsset.bytes);

            XmlReaderSettings xmlSettings = new XmlReaderSettings();
            xmlSettings.IgnoreComments = true;
            xmlSettings.IgnoreWhitespace = true;

            XmlReader reader = XmlReader.Create(assetStream, xmlSettings);
            reader.MoveToContent();

            xml = new XmlDocument();
            xml.Load(reader);

            root = xml.FirstChild;

            in_facts = root.ChildNodes.Count;
            a_allFacts = new FruitFacts[in_facts];

            for (int i = 0; i < in_facts; i++)
            {
                FruitFacts _fruitFact = new FruitFacts();

                _fruitFact.mode = root.ChildNodes[i].Attributes["MODE"].Value;
                _fruitFact.imageName = root.ChildNodes[i].ChildNodes[0].InnerText;
                _fruitFact.textInfo = root.ChildNodes[i].ChildNodes[1].InnerText;
                // Index is the element's position in the file, so reordering or inserting facts in
                // the XML changes which facts saved GameData lists refer to.
                _fruitFact.index = i;

                a_allFacts[i] = _fruitFact;
            }

            return null;
        }
        catch (Exception e)
        {
            Debug.Log(string.Format("Exception: {0}", e.ToString()));

            return e.ToString();
        }
    }

    /// <summary>
    /// Linear search by exact name that keeps the first matching atlas entry; subtextures must be
    /// loaded first, since a null array makes the foreach throw. With no match the rect properties
    /// keep their previous values.
    /// </summary>
    public void FindTextureByType(string name)
    {
        foreach (SubTexture subTex in subtextures)
        {
            if (subTex.name == name)
            {
                r_rect = subTex.rect;
                r_rectPixel = subTex.rectPixel;

                break;
            }
        }
    }

    /// <summary>
    /// Normalized rect of the last match, with the negative height SubTexture gives it.
    /// </summary>
    public Rect rect
    {
        get { return r_rect; }
    }

    /// <summary>
    /// Pixel rect of the last match, as read from the atlas XML.
    /// </summary>
    public Rect rectPixel
    {
        get { return r_rectPixel; }
    }

    /// <summary>
    /// Number of facts read by LoadTipsData, zero before it runs.
    /// </summary>
    public int factLength
    {
        get { return in_facts; }
    }
}
