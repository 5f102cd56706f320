using System;
using System.Collections.Generic;
using Barrage.Global;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace LittleRacers.Logic
{
    /// <summary>
    /// The colours each player chose, kept by gamertag (or by pad for players not signed in).
    /// </summary>
    public static class CarColors
    {
        private static readonly Dictionary<string, ColorConfiguration> configs = new Dictionary<string, ColorConfiguration>();

        public static IEnumerable<KeyValuePair<string, ColorConfiguration>> ColorConfigs
        {
            get { return configs; }
        }

        /// <summary>The kept colours of the player on that pad, or the slot's default.</summary>
        public static ColorConfiguration GetColor(PlayerIndex index)
        {
            ColorConfiguration config;
            if (configs.TryGetValue(Key(index), out config))
                return config;
            return new ColorConfiguration((int)index);
        }

        /// <summary>A colour wheel position to a colour; the wheel repeats every 1.</summary>
        public static Color GetColor(float position)
        {
            return GameMath.HSVtoRGB(new Vector3(position - (float)Math.Floor(position), 0.8f, 0.9f));
        }

        public static void SetColor(PlayerIndex index, ColorConfiguration config)
        {
            SetColor(Key(index), config);
        }

        public static void SetColor(string key, ColorConfiguration config)
        {
            configs[key] = config;
        }

        public static void ClearColors()
        {
            configs.Clear();
        }

        private static string Key(PlayerIndex index)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[index];
            return gamer != null ? gamer.Gamertag : index.ToString();
        }
    }
}
