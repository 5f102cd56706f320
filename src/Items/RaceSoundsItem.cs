/*
 * Plays race audio cues by polling a Race on each update. During the countdown it plays the same
 * beep once as the time left reaches each whole second from 5000 down to 1000. On Racing it plays
 * the start sound once. It plays the last-lap sound the first time any car's elapsed laps reach
 * one less than the target. On Finished, LastLapFinished or Canceled it plays the finish sound
 * once. Each cue has its own flag, so each sounds at most once per item.
 */
using Barrage.Items;
using LittleRacers.Logic;
using Barrage.Audios;
using Barrage.Global;
using Microsoft.Xna.Framework.Audio;

namespace LittleRacers.Items
{
    class RaceSoundsItem : Item
    {
        const string RACE_START_2_SOUND = "Sounds/Start2";
        const string RACE_START_1_SOUND = "Sounds/Start1";
        const string RACE_START_0_SOUND = "Sounds/Start0";
        const string RACE_LAST_LAP_SOUND = "Sounds/LastLap";
        const string RACE_FINISH_SOUND = "Sounds/RaceFinish";

        Race race;

        SimpleAudio start1Audio;
        SimpleAudio start0Audio;
        SimpleAudio lastLapAudio;
        SimpleAudio finishAudio;

        /// <summary>
        /// One-shot flags for the beeps at 5, 4, 3, 2 and 1 seconds and for the start sound.
        /// Nothing here resets them, so an item covers a single race.
        /// </summary>
        bool sounded5;
        bool sounded4;
        bool sounded3;
        bool sounded2;
        bool sounded1;
        bool sounded0;

        /// <summary>
        /// One-shot flag shared by the three ending states, so switching between them later plays
        /// no second finish sound.
        /// </summary>
        bool soundedEnd;

        bool soundedLastLap;

        public RaceSoundsItem(Race race)
        {
            this.race = race;

            start1Audio = new SimpleAudio(Engine.ContentManager.Load<SoundEffect>(RACE_START_1_SOUND));
            addAudio(start1Audio);

            start0Audio = new SimpleAudio(Engine.ContentManager.Load<SoundEffect>(RACE_START_0_SOUND));
            addAudio(start0Audio);

            lastLapAudio = new SimpleAudio(Engine.ContentManager.Load<SoundEffect>(RACE_LAST_LAP_SOUND));
            addAudio(lastLapAudio);

            finishAudio = new SimpleAudio(Engine.ContentManager.Load<SoundEffect>(RACE_FINISH_SOUND));
            addAudio(finishAudio);
        }

        protected override void DoUpdate()
        {
            switch (race.RaceState)
            {
                case RaceState.Countdown:
                    // The checks are independent and run from largest to smallest. A first
                    // countdown update with 2500 left therefore starts the beep three times in the
                    // same frame, for the 5, 4 and 3 marks.
                    float time = race.CountdownTimeLeft;

                    if (time <= 5000 && !sounded5)
                    {
                        start1Audio.Start();
                        sounded5 = true;
                    }
                    if (time <= 4000 && !sounded4)
                    {
                        start1Audio.Start();
                        sounded4 = true;
                    }
                    if (time <= 3000 && !sounded3)
                    {
                        start1Audio.Start();
                        sounded3 = true;
                    }
                    if (time <= 2000 && !sounded2)
                    {
                        start1Audio.Start();
                        sounded2 = true;
                    }
                    if (time <= 1000 && !sounded1)
                    {
                        start1Audio.Start();
                        sounded1 = true;
                    }
                    break;
                case RaceState.Racing:
                    // The start sound fires on the first update seen in Racing, whichever
                    // countdown beeps played before.
                    if (!sounded0)
                    {
                        start0Audio.Start();
                        sounded0 = true;
                    }

                    if (!soundedLastLap)
                    {
                        foreach (Car car in race.Cars)
                        {
                            // The inner flag check stops a second car from retriggering within the
                            // same loop, and cars without RaceData are skipped. With TargetLaps 3,
                            // the cue plays once any car has 2 laps done.
                            if (!soundedLastLap && car.RaceData != null && car.RaceData.ElapsedLaps == race.TargetLaps - 1)
                            {
                                lastLapAudio.Start();
                                soundedLastLap = true;
                            }
                        }
                    }
                    break;
                case RaceState.Finished:
                case RaceState.LastLapFinished:
                case RaceState.Canceled:
                    if (!soundedEnd)
                    {
                        finishAudio.Start();
                        soundedEnd = true;
                    }
                    break;
            }

            base.DoUpdate();
        }

        /// <summary>
        /// Releases the four audio objects and drops the race reference before the base disposal;
        /// the null checks skip anything already released.
        /// </summary>
        public override void Dispose()
        {
            if (finishAudio != null)
            {
                finishAudio.Dispose();
                finishAudio = null;
            }
            if (start0Audio != null)
            {
                start0Audio.Dispose();
                start0Audio = null;
            }
            if (start1Audio != null)
            {
                start1Audio.Dispose();
                start1Audio = null;
            }
            if (lastLapAudio != null)
            {
                lastLapAudio.Dispose();
                lastLapAudio = null;
            }
            
            race = null;

            base.Dispose();
        }
    }
}
