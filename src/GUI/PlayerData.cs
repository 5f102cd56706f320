/*
 * Groups a network gamer with that player's championship data and a selected flag. As a struct it
 * is copied on assignment, so setting selected on a copy leaves the stored value unchanged.
 */
using Barrage.Global;
using Barrage.Elements;
using Barrage.Sections;




using Barrage.Meshes;
using LittleRacers.Logic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Net;

namespace LittleRacers.GUI
{
    struct PlayerData
    {
        public NetworkGamer gamer;
        public ChampionshipPlayerData championshipData;
        public bool selected;
    }
}
