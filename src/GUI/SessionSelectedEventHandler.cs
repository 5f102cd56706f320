/*
 * Signature for reporting a chosen session. The SessionData struct is passed as a copy, together
 * with the PlayerIndex of the controller that made the choice.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Storage;

namespace LittleRacers.GUI
{
    delegate void SessionSelectedEventHandler(SessionData data, PlayerIndex whoPressed);
}
