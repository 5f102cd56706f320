/*
 * Holds the game's user settings (music and sound volume, language, and the custom-race,
 * championship and multiplayer option objects) as static fields, and moves them between the
 * running audio and language systems and a config.xml file in the "LittleRacers" storage
 * container. LoadConfig first resets everything to defaults, then overlays whatever sections the
 * file's DATA element contains, then pushes volumes and language into Barrage.Audio and
 * LanguageManager through ApplyConfig. SaveConfig goes the other way: GatherConfig pulls the
 * current volumes and language back from those systems, then one DATA root is written with
 * SETTINGS, CUSTOMRACE, CHAMPIONSHIP, MULTIPLAYER and COLORS children. Car colors are kept in
 * CarColors, keyed by gamertag, not in this class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Barrage.Language;
using Barrage.Global;
using Barrage.Meshes.Text;

using LittleRacers.Logic;
using LittleRacers.Sections;

namespace LittleRacers.Config
{
    static class GameConfig
    {
        /// <summary>
        /// Element names used in config.xml. The loaders match node names against these exactly, so
        /// renaming one makes existing files skip that section and keep its defaults.
        /// </summary>
        private const string DATA = "DATA";
        private const string SETTINGS = "SETTINGS";
        private const string CUSTOMRACE = "CUSTOMRACE";
        private const string CHAMPIONSHIP = "CHAMPIONSHIP";
        private const string MULTIPLAYER = "MULTIPLAYER";
        private const string COLORS = "COLORS";
        private const string COLOR = "COLOR";

        /// <summary>
        /// Attribute names: GAMERTAG goes on each COLOR element, and the other three go on the
        /// SETTINGS element.
        /// </summary>
        private const string GAMERTAG = "gamertag";
        private const string LANGUAGE = "language";
        private const string SOUND_VOLUME = "sound_volume";
        private const string MUSIC_VOLUME = "music_volume";

        private static float musicVolume;
        /// <summary>
        /// Setting this only changes the stored field; the playing volume changes only when
        /// ApplyConfig copies it into Barrage.Audio.
        /// </summary>
        public static float MusicVolume
        {
            get { return musicVolume; }
            set { musicVolume = value; }
        }

        private static float soundVolume;
        public static float SoundVolume
        {
            get { return soundVolume; }
            set { soundVolume = value; }
        }

        private static string language;
        /// <summary>
        /// Like the volumes, this reaches LanguageManager only through ApplyConfig.
        /// </summary>
        public static string Language
        {
            get { return language; }
            set { language = value; }
        }

        private static TrackSelectOptions customRaceOptions;
        /// <summary>
        /// FromXml replaces this object wholesale when a CUSTOMRACE section is read; saving calls
        /// ToXml on it, so it must be non-null by then.
        /// </summary>
        public static TrackSelectOptions CustomRaceOptions
        {
            get { return customRaceOptions; }
            set { customRaceOptions = value; }
        }

        private static ChampionshipOptions championshipOptions;
        public static ChampionshipOptions ChampionshipOptions
        {
            get { return championshipOptions; }
            set { championshipOptions = value; }
        }

        private static MultiplayerOptions multiplayerOptions;
        public static MultiplayerOptions MultiplayerOptions
        {
            get { return multiplayerOptions; }
            set { multiplayerOptions = value; }
        }

        //Loads default values for the configuration
        private static void LoadDefaults()
        {
            // Defaults are full music volume, sound at 0.9, and whatever language LanguageManager
            // currently reports. The three option objects are built with 0 and the per-gamertag
            // color table is emptied, so a file without COLORS yields no stored colors.
            GameConfig.musicVolume = 1.0f;
            GameConfig.soundVolume = 0.9f;
            GameConfig.language = LanguageManager.Language;

            GameConfig.customRaceOptions = new TrackSelectOptions(0);
            GameConfig.championshipOptions = new ChampionshipOptions(0);
            GameConfig.multiplayerOptions = new MultiplayerOptions(0);

            CarColors.ClearColors();
        }

        //Let's copy data from platforms to variables
        private static void GatherConfig()
        {
            // Reads back the live values, so a save records any changes made directly on
            // Barrage.Audio or LanguageManager since the last load, not the values that were
            // loaded.
            GameConfig.musicVolume = Barrage.Audio.MusicVolume;
            GameConfig.soundVolume = Barrage.Audio.SoundVolume;
            GameConfig.language = LanguageManager.Language;
        }

        //Let's change values in application
        private static void ApplyConfig()
        {
            // This is the only step that pushes the stored values into the running game.
            // LoadConfig reaches it on every path, including when no device is available, so the
            // defaults still take effect.
            Barrage.Audio.MusicVolume = GameConfig.musicVolume;
            Barrage.Audio.SoundVolume = GameConfig.soundVolume;
            LanguageManager.Language = GameConfig.language;
        }

        //Loads the entire config from file
        public static void LoadConfig()
        {
            // Defaults go in first, so any section missing from the file, or a file that fails to
            // parse, still leaves every field with a defined value.
            LoadDefaults();

            // Without a connected storage device nothing is read, and the defaults are applied as
            // they are.
            if(Engine.GlobalStorageDevice == null || !Engine.GlobalStorageDevice.IsConnected)
            {
                ApplyConfig();
                return;
            }

            Microsoft.Xna.Framework.Storage.StorageContainer container = Engine.GlobalStorageDevice.OpenContainer("LittleRacers");

            // SaveConfig writes to this same path inside the container's directory.
            string filename = Path.Combine(container.Path, "config.xml");
            if(File.Exists(filename))
            {
                // Any exception while loading or parsing is caught and dropped. Sections read
                // before the failure keep their loaded values, and the rest stay at defaults.
                try
                {
                    XmlDocument xd = new XmlDocument();

                    xd.Load(filename);

                    #region --------------------- CARREGAR NÓS SELECCIONADOS PASSO A PASSO ---------------------    
                    // Only top-level nodes named DATA are read; others, such as the XML
                    // declaration, fall to the empty default case. If there were several DATA
                    // elements, each would be applied in turn, with later ones overwriting earlier
                    // values.
                    foreach (XmlNode node in xd.ChildNodes)
                    {
                        
                        switch (node.Name)
                        {
                            case DATA:
                                LoadConfig(node);                                
                                break;

                            default:
                                
                                break;
                        }
                    }
                    #endregion
                }
                catch (Exception) 
                {
                    
                }
               
            }

            container.Dispose();

            ApplyConfig();
        }

        //Saves the entire config to file
        public static void SaveConfig()
        {
            // Returns before GatherConfig when no device is connected, so in that case the static
            // fields are left as they were.
            if (Engine.GlobalStorageDevice == null || !Engine.GlobalStorageDevice.IsConnected)
                return;

            Microsoft.Xna.Framework.Storage.StorageContainer container = null;
            try
            {
                GatherConfig();

                container = Engine.GlobalStorageDevice.OpenContainer("LittleRacers");

                string filename = Path.Combine(container.Path, "config.xml");

                XmlDocument xd = new XmlDocument();
                // The option objects that LoadConfig creates are serialized here. If one is still
                // null, ToXml throws, the exception is swallowed, and Save is never reached, so no
                // file is written.
                SaveConfig(xd);
                // Replaces any existing config.xml with the newly built document.
                xd.Save(filename);
            }
            catch(Exception)
            {
                
            }
            finally
            {
                // Runs on both success and failure. The container is null only when GatherConfig
                // or OpenContainer threw before it was assigned.
                if (container != null)
                    container.Dispose();
            }
        }

        /// <summary>
        /// Sends each child of DATA to its section loader by exact element name. Unknown names are
        /// skipped, and a repeated section is loaded again, with the last one winning.
        /// </summary>
        private static void LoadConfig(XmlNode xn)
        {
            foreach (XmlNode node in xn.ChildNodes)
            {
                switch (node.Name)
                {
                    case SETTINGS:
                        LoadSettings(node);
                        break;
                    case CUSTOMRACE:
                        LoadCustomRaceSettings(node);
                        break;
                    case CHAMPIONSHIP:
                        LoadChampionshipSettings(node);
                        break;
                    case MULTIPLAYER:
                        LoadMultiplayerSettings(node);
                        break;
                    case COLORS:
                        LoadColorSettings(node);
                        break;
                }
            }
        }

        private static void SaveConfig(XmlDocument xd)
        {
            // Makes DATA the document root. The order of sections written after it is free,
            // because the loader matches them by name, not position.
            XmlNode node = xd.CreateElement(DATA);
            xd.AppendChild(node);
            SaveSettings(xd, node);
            SaveCustomRaceSettings(xd, node);
            SaveChampionshipSettings(xd, node);
            SaveMultiplayerSettings(xd, node);
            SaveColorSettings(xd, node);
        }

        private static void LoadSettings(XmlNode xn)
        {
            // Each read is given the current field value, already set by LoadDefaults, as its
            // default argument.
            soundVolume = XmlHelper.ParseXMLFloatAttribute(xn, SOUND_VOLUME, soundVolume);
            musicVolume = XmlHelper.ParseXMLFloatAttribute(xn, MUSIC_VOLUME, musicVolume);
            language = XmlHelper.GetXMLAttribute(xn, LANGUAGE, language);
        }

        private static void LoadCustomRaceSettings(XmlNode xn)
        {
            // The options object is replaced by the one FromXml builds from the node, not merged
            // with the defaults.
            customRaceOptions = TrackSelectOptions.FromXml(xn);
        }

        private static void LoadChampionshipSettings(XmlNode xn)
        {
            championshipOptions = ChampionshipOptions.FromXml(xn);
        }        

        private static void LoadMultiplayerSettings(XmlNode xn)
        {
            multiplayerOptions = MultiplayerOptions.FromXml(xn);
        }

        private static void LoadColorSettings(XmlNode xn)
        {
            // Only COLOR children are read; any other child element is ignored.
            foreach (XmlNode node in xn.ChildNodes)
            {
                switch (node.Name)
                {
                    case COLOR:
                        LoadColor(node);
                        break;
                    
                }
            }

        }

        private static void LoadColor(XmlNode xn)
        {
            string gamertag;
            ColorConfiguration colorConfig;

            // The gamertag attribute and the color data share one COLOR element.
            // CarColors.SetColor stores the parsed configuration under that gamertag.
            gamertag = XmlHelper.GetXMLAttribute(xn, GAMERTAG);
            colorConfig = ColorConfiguration.FromXml(xn);

            CarColors.SetColor(gamertag, colorConfig);
        }

        private static void SaveCustomRaceSettings(XmlDocument xd, XmlNode xn)
        {
            XmlNode node = xd.CreateElement(CUSTOMRACE);
            customRaceOptions.ToXml(node, xd);
            
            xn.AppendChild(node);
        }

        private static void SaveChampionshipSettings(XmlDocument xd, XmlNode xn)
        {
            XmlNode node = xd.CreateElement(CHAMPIONSHIP);
            championshipOptions.ToXml(node, xd);

            xn.AppendChild(node);
        }

        private static void SaveMultiplayerSettings(XmlDocument xd, XmlNode xn)
        {
            XmlNode node = xd.CreateElement(MULTIPLAYER);
            multiplayerOptions.ToXml(node, xd);

            xn.AppendChild(node);
        }

        private static void SaveColorSettings(XmlDocument xd, XmlNode xn)
        {
            XmlNode node = xd.CreateElement(COLORS);
            XmlNode newNode;
            // Writes one COLOR element per entry in CarColors.ColorConfigs, with the key as the
            // gamertag attribute and the value's own data added to the same element, mirroring
            // LoadColor.
            foreach (KeyValuePair<string, ColorConfiguration> kvp in CarColors.ColorConfigs)
            {
                newNode = xd.CreateElement(COLOR);
                XmlHelper.SetXMLAttribute(newNode, GAMERTAG, kvp.Key, xd);
                    kvp.Value.ToXml(newNode, xd);

                node.AppendChild(newNode);
            }

            xn.AppendChild(node);
        }

        private static void SaveSettings(XmlDocument xd, XmlNode xn)
        {
            XmlNode node = xd.CreateElement(SETTINGS);
            // Floats are written with the invariant culture, so 0.9 is saved as "0.9" and never
            // "0,9", whatever the system locale.
            XmlHelper.SetXMLAttribute(node, SOUND_VOLUME, soundVolume.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), xd);
            XmlHelper.SetXMLAttribute(node, MUSIC_VOLUME, musicVolume.ToString(System.Globalization.CultureInfo.InvariantCulture.NumberFormat), xd);
            XmlHelper.SetXMLAttribute(node, LANGUAGE, language, xd);

            xn.AppendChild(node);
        }
    }
}
