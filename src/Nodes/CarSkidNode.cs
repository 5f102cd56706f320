/*
 * Groups four CarSkidItems, indexed 0 to 3, under a node that follows its car on each update by
 * copying its Z rotation and position, and that is shown only while the car skids.
 */
using Microsoft.Xna.Framework;
using Barrage.Elements;
using LittleRacers.Items;
using LittleRacers.Logic;

namespace LittleRacers.Nodes
{
	internal class CarSkidNode : Node
	{
		private Car car;
		public Car Car
		{
			get { return this.car; }
		}

		public CarSkidNode(Car car)
		{
			this.car = car;
			for (int i = 0; i < 4; ++i)
			{
				this.addElement(new CarSkidItem(car, i));
			}
		}

		protected override void DoUpdate()
		{
			this.Visible = this.car.IsSkidding;
			this.motion.Rotation = Quaternion.CreateFromAxisAngle(Vector3.UnitZ, car.Rotation);
			this.motion.Translation = new Vector3(car.Position, 0);
			base.DoUpdate();
		}
	}
}
