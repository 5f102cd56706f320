/*
 * Builds the in-race 2D HUD with one CarHUDNode for each PlayerCar in the race, no node for other
 * cars, and a single PauseHUDNode added last; Update only calls the base scene.
 */
using Microsoft.Xna.Framework;

using Barrage;
using Barrage.Items._2D;
using Barrage.Meshes.Text;
using Barrage.Scenes;

using LittleRacers.Logic;
using LittleRacers.Items;
using LittleRacers.Nodes;
using LittleRacers.Shaders;
using Barrage.Global;

namespace LittleRacers.Scenes
{
	internal class RaceHUDScene: Scene2D
	{
		private Race race;
		
		public RaceHUDScene(Race race)
		{
			this.race = race;
			
			foreach (Car car in race.Cars)
			{
				if (car is PlayerCar)
				{
					Add(new CarHUDNode((PlayerCar) car));
				}
			}
			
			Add(new PauseHUDNode(race));
		}
		
		public override void Update()
		{
			base.Update();
		}
	}
}
