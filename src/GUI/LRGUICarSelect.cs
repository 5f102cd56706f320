/*
 * Handles car selection for one player. Each frame it reads that player's gamepad and updates the
 * chosen class, car, colours, pattern, display rotation and ready flag, which a drawer reads
 * through the public properties. Setting the class picks a random car in it and loads that car.
 * Setting the car index only reloads the car, and the previous car is disposed first. While the
 * player is ready, class, car, colour and pattern input is ignored, but rotation and the ready
 * buttons still work. Colours are held as floats and turned into Color values by CarColors when
 * read.
 */
using System;
using System.Collections.Generic;
using Barrage;
using Barrage.NewGUI;
using Barrage.Input;
using Barrage.Global;
using LittleRacers.Logic;
using Microsoft.Xna.Framework;
namespace LittleRacers.GUI
{
    public class LRGUICarSelect : GUIElement
    {
        #region Fields

        /// <summary>
        /// Shared by all instances and used only to pick a random starting car when a class is
        /// loaded.
        /// </summary>
        private static FastRandom rand = new FastRandom();

        private PlayerIndex playerIndex;

        /// <summary>
        /// Starts at -1 so that the first CurrentClass assignment in the constructor differs from
        /// it, unless the assigned class has that value, and so runs ReloadClass and ReloadCar.
        /// </summary>
        private CarClass currentClass = (CarClass)(-1);
        private float currentPrimaryColor;
        private float currentSecondaryColor = 1;
        /// <summary>
        /// -1 means no car. It is set when the class has no available cars, and ReloadCar then
        /// leaves currentCar null.
        /// </summary>
        private int currentCarIndex = -1;
        private Car currentCar;
        /// <summary>
        /// Display rotation in radians, accumulated from the triggers in CheckCarRotate and never
        /// wrapped.
        /// </summary>
        private float carAngle=0;
        private int pattern = 0;

        /// <summary>
        /// Once true, Update stops reading the selection inputs until B clears it.
        /// </summary>
        private bool ready = false;

        #endregion Fields

        #region Constructors

        public LRGUICarSelect(GUILayout layout, PlayerIndex playerIndex)
            : base(layout)
        {
            this.playerIndex = playerIndex;

            // Championship and multiplayer force the class from ChampionshipManager, which also locks
            // class changes because SelectedClass is no longer UNKNOWN.
            if (RaceLoader.GameMode == GameMode.Championship || RaceLoader.GameMode == GameMode.Multiplayer)
            {
                RaceLoader.SelectedClass = ChampionshipManager.CarClass;
            }

            // UNKNOWN means no class is imposed. The player starts on RANDOM and may cycle classes
            // with the shoulder buttons, since ChangeClass allows this only while SelectedClass
            // stays UNKNOWN.
            if (RaceLoader.SelectedClass == CarClass.UNKNOWN)
            {
                CurrentClass = CarClass.RANDOM;
            }
            else
            {
                CurrentClass = RaceLoader.SelectedClass;
            }

            // The per-player colour configuration overwrites the defaults from the field
            // initialisers.
            ColorConfiguration color = CarColors.GetColor(playerIndex);
            currentPrimaryColor = color.primaryColor;
            currentSecondaryColor = color.secondaryColor;
            pattern = color.pattern;
        }

        #endregion Constructors

        #region Properties


        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
            set { playerIndex = value; }
        }
        
        public string CarName
        {
            get
            {
                return RaceLoader.AvailableCars[currentClass][currentCarIndex];
            }
        }

        public float CarRotation
        {
            get
            {
                return carAngle;
            }
        }

        /// <summary>
        /// Write-only. Assigning a different class picks a random car index with ReloadClass and
        /// then loads that car. Assigning the same class does nothing, so the current car is kept.
        /// </summary>
        private CarClass CurrentClass
        {
            set
            {
                if (value != currentClass)
                {
                    currentClass = value;
                    ReloadClass();
                    ReloadCar();
                }
            }
        }

        
        public CarClass Class
        {
            get { return currentClass; }
        }

        public Microsoft.Xna.Framework.Color PrimaryColor
        {
            get
            {
                return CarColors.GetColor(currentPrimaryColor);
            }
        }

        public Microsoft.Xna.Framework.Color SecondaryColor
        {
            get
            {
                return CarColors.GetColor(currentSecondaryColor);
            }
        }

        public ColorConfiguration ColorConfiguration
        {
            get
            {
                // Builds a new configuration from the current values each time it is read.
                return new ColorConfiguration(currentPrimaryColor, currentSecondaryColor, pattern);
            }
        }

        public int Pattern
        {
            get { return pattern; }
        }

        /// <summary>
        /// Write-only. A changed index reloads the car, while an unchanged one does nothing.
        /// ChangeCar goes through this setter. ReloadClass writes the field directly because
        /// CurrentClass reloads the car itself afterwards.
        /// </summary>
        private int CurrentCarIndex
        {
            set
            {
                if (value != currentCarIndex)
                {
                    currentCarIndex = value;
                    ReloadCar();
                }
            }
        }

        public Car Car
        {
            get { return currentCar; }
        }

        public bool Ready
        {
            get { return ready; }
        }
        #endregion Properties

        public override void Draw(Barrage.NewGUI.IGUIElementDrawer drawer)
        {
            ((ILRGUIElementDrawer)drawer).Draw(this);
        }

        public override void Update()
        {
            // Selection inputs are frozen while ready, but rotation and the ready state are
            // checked on every frame.
            if (!Ready)
            {
                CheckClassChange();
                CheckColorChange();
                CheckCarChange();
                CheckPatternChange();
            }            
            
            CheckCarRotate();
            // If A and B are both pressed in the same frame, B is checked last, so the element
            // ends up not ready.
            CheckReadyState();

            base.Update();
        }

        private void CyclePattern()
        {
            // Advances to the next entry of CarPatternsList and wraps to 0 after the last one. For
            // example, with 3 patterns, index 2 becomes 0.
            pattern = (pattern + 1) % RaceLoader.CarPatternsList.Count;
        }

        private void CheckPatternChange()
        {
            if (Gamepad.Instance(PlayerIndex).ButtonPressed(Microsoft.Xna.Framework.Input.Buttons.X))
            {
                CyclePattern();
            }
        }

        private void CheckClassChange()
        {
            if (Gamepad.Instance(PlayerIndex).ButtonPressed(Microsoft.Xna.Framework.Input.Buttons.LeftShoulder))
            {
                ChangeClass(-1);
            }

            if (Gamepad.Instance(PlayerIndex).ButtonPressed(Microsoft.Xna.Framework.Input.Buttons.RightShoulder))
            {
                ChangeClass(1);
            }
        }

        private void ChangeClass(int direction)
        {
            // The class value cycles over 0 to 7. Adding 8 before the modulo keeps it
            // non-negative, so going left from 0 gives (0 - 1 + 8) % 8 = 7.
            if(RaceLoader.SelectedClass == CarClass.UNKNOWN)
                CurrentClass = (CarClass)((((int)currentClass) + direction + 8) % 8);
        }

        private void CheckCarRotate()
        {
            // The left trigger turns the car one way and the right trigger the other, so pressing
            // both fully cancels out. At full travel the angle changes by pi per second, scaled by
            // the last frame interval.
            float leftRight = 0;

            leftRight += Gamepad.Instance(PlayerIndex).TriggerPosition(Trigger.Left);
            leftRight -= Gamepad.Instance(PlayerIndex).TriggerPosition(Trigger.Right);

            carAngle += leftRight * Timer.DefaultTimer.LastIntervalSeconds * MathHelper.Pi;
        }

        private void ReloadClass()
        {
            // Picks a random starting car in the new class, or -1 when the class has none. It
            // writes the field without reloading, and the caller then loads the car.
            List<string> list = RaceLoader.AvailableCars[currentClass];

            if (list.Count > 0)
            {
                currentCarIndex = rand.Next(list.Count);
            }
            else
            {
                currentCarIndex = -1;
            }
        }

        private void CheckCarChange()
        {
            if (Gamepad.Instance(PlayerIndex).StickPressed(Stick.Left, StickDirection.Left))
            {
                ChangeCar(-1);
            }

            if (Gamepad.Instance(PlayerIndex).StickPressed(Stick.Left, StickDirection.Right))
            {
                ChangeCar(1);
            }
        }

        private void CheckReadyState()
        {
            if (Gamepad.Instance(PlayerIndex).ButtonPressed(Microsoft.Xna.Framework.Input.Buttons.A))
            {
                ready = true;
            }

            if (Gamepad.Instance(PlayerIndex).ButtonPressed(Microsoft.Xna.Framework.Input.Buttons.B))
            {
                ready = false;
            }
        }

        /// <summary>
        /// Moves one car left or right and wraps at both ends. For example, with 4 cars, index 0
        /// and direction -1 gives (0 - 1 + 4) % 4 = 3.
        /// </summary>
        private void ChangeCar(int direction)
        {
            List<string> list = RaceLoader.AvailableCars[currentClass];
            if (list.Count == 0)
            {
                CurrentCarIndex = -1;
            }
            else
            {
                CurrentCarIndex = (currentCarIndex + direction + list.Count) % list.Count;
            }
        }

        private void ReloadCar()
        {
            // The previous car is disposed before any replacement is loaded, so this element holds
            // at most one loaded car.
            if (currentCar != null)
            {
                currentCar.Dispose();
            }
            if (currentCarIndex != -1)
            {
                // LoadCar receives a selection that carries only the car name.
                DummyCarSelection selection = new DummyCarSelection();

                selection.CarName = RaceLoader.AvailableCars[currentClass][currentCarIndex];
                currentCar = RaceLoader.LoadCar(selection);                
            }
            else
            {
                currentCar = null;
            }
        }

        private void CheckColorChange()
        {
            if (Gamepad.Instance(PlayerIndex).ButtonPressed(Microsoft.Xna.Framework.Input.Buttons.Y))
            {
                // Y restores the default colours and pattern of slot 0.
                ColorConfiguration color = new ColorConfiguration(0);
                currentPrimaryColor = color.primaryColor;
                currentSecondaryColor = color.secondaryColor;
                pattern = color.pattern;
            }

            if (Gamepad.Instance(PlayerIndex).ButtonPressed(Microsoft.Xna.Framework.Input.Buttons.RightStick))
            {
                // Clicking the right stick swaps the primary and secondary colour values.
                float tmp = currentPrimaryColor;
                currentPrimaryColor = currentSecondaryColor;
                currentSecondaryColor = tmp;
            }

            // The right stick's X axis shifts the primary colour and its Y axis the secondary
            // colour, each by the stick deflection per second of frame time. The values are not
            // clamped here, and CarColors turns them into colours when read.
            CyclePrimaryColor(Gamepad.Instance(PlayerIndex).StickPosition(Stick.Right).X);
            CycleSecondaryColor(Gamepad.Instance(PlayerIndex).StickPosition(Stick.Right).Y);
        }

        private void CyclePrimaryColor(float change)
        {
            currentPrimaryColor += change*Timer.DefaultTimer.LastIntervalSeconds;
        }

        private void CycleSecondaryColor(float change)
        {
            currentSecondaryColor += change*Timer.DefaultTimer.LastIntervalSeconds;
        }
    }
}
