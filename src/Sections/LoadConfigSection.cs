using Barrage;
using Barrage.Global;
using LittleRacers.Config;
using Microsoft.Xna.Framework.Storage;
namespace LittleRacers.Sections
{
    /// <summary>
    /// Checks for StorageDevice, loads the config and then goes to the first splash screen
    /// </summary>
    internal class LoadConfigSection : GameSection
    {
        #region Fields
        private bool selecting = false;
        #endregion Fields

        public LoadConfigSection()
            : base()
        {
            Engine.RegisterStorageDeviceSelectedHandler(StorageDeviceSelected);
        }

        public override int Id
        {
            get { return (int)GameState.LoadConfig; }
        }

        protected override void initScenes()
        {
        }

        protected override void initRenderProcesses()
        {
            base.initRenderProcesses();
            RenderProcesses[0].FinalRenderPass.BackgroundColor = Microsoft.Xna.Framework.Color.Black;
        }

        public override void MainLoop()
        {
            // Asks once the Guide is closed. If the request is not accepted, selecting resets so
            // the next frame retries.
            if (!selecting &&
                !Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
            {
                selecting = true;
                if (!Engine.Instance.AskForStorageDevice())
                {
                    selecting = false;
                }
            }
        }

        /// <summary>
        /// Unregisters the handler so a disposed section no longer reacts to device selection.
        /// </summary>
        public override void Dispose()
        {
            Engine.UnregisterStorageDeviceSelectedHandler(StorageDeviceSelected);
            base.Dispose();
        }

        #region Events

        /// <summary>
        /// The config is loaded before switching to the first splash screen, and texture preload and
        /// invites start only after a device exists.
        /// </summary>
        public void StorageDeviceSelected(StorageDevice sd, int who)
        {
            GameConfig.LoadConfig();

            Engine.Game.NextGameSectionId = (int)GameState.SplashScreen1;

            ((LittleRacersGame)Engine.Game).StartPreloadTextures();
            ((LittleRacersGame)Engine.Game).SetupInvites();
        }

        #endregion Events          
    }
}
