/*
 * Plays the opening scene from the absolute game time: it swaps the full-screen background on a
 * fixed schedule, walks an animated dolphin in from off-screen left, and fades in from black over
 * the first two seconds. Update picks state from t, and Draw paints it into the batch the caller
 * has already begun.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame3
{
    public class Introbg
    {
        Texture2D bg;
        Texture2D bg2;
        Texture2D bg3;
        Texture2D splash1;
        Texture2D splash2;

        int dolphinFrame;
        List<Texture2D> dolphinFrames = new List<Texture2D>();
        bool walking = true;

        /// <summary>
        /// Starts fully off-screen left and moves right 3 px per Update, only between 3 s and 10 s.
        /// </summary>
        Rectangle dolphin = new Rectangle(-700, 0, 418, 696);

        Texture2D black;
        double fadein = 255;

        public Introbg()
        {
            bg = Game1.G.Content.Load<Texture2D>("bg");
            bg2 = Game1.G.Content.Load<Texture2D>("bg2");
            bg3 = Game1.G.Content.Load<Texture2D>("bg3");
            splash1 = Game1.G.Content.Load<Texture2D>("splash1");
            splash2 = Game1.G.Content.Load<Texture2D>("splash2");
            black = Game1.G.Content.Load<Texture2D>("black");

            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("d0"));
            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("d1"));
            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("d2"));
            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("d3"));
            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("d4"));
            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("d5"));
        }

        /// <summary>
        /// Linear ramp clamped to 0..1 that needs end &gt; start; fade(0, 2, 0.5) returns 0.25.
        /// </summary>
        double fade(double start, double end, double t)
        {
            if (t < start)
                return 0;
            if (t > end)
                return 1;
            return (t - start) / (end - start);
        }


        public void Update(double t)
        {
            fadein = (1 - fade(0, 2, t));
            // Seven frames per second cycling six images; at t = 1.0 this gives 7 % 6 = 1.
            dolphinFrame = (int)(t * 7) % 6;

            // bg is overwritten, so each image holds until the next window: bg3 stays from 10 s to
            // 15 s, and splash2 stays after 23 s.
            if (t > 5 && t < 10)
                bg = bg2;

            if (t > 3 && t < 10 && walking)
                dolphin.X += 3;

            if (t > 10 && t < 13)
            {
                walking = false;
                bg = bg3;
            }

            if (t > 15 && t < 20)
                bg = splash1;

            if (t > 20 && t < 23)
                bg = splash2;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(bg, new Rectangle(0, 0, Game1.G.Width, Game1.G.Height), Color.White);

            if (walking)
                spriteBatch.Draw(dolphinFrames[dolphinFrame], dolphin, Color.White);

            if (fadein > 0)
            {
                // Ending flushes everything queued so far, the black overlay goes in its own batch
                // on top, and the final Begin leaves the batch open for the caller's End.
                spriteBatch.End();
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                spriteBatch.Draw(black, new Rectangle(0, 0, Game1.G.Width, Game1.G.Height), new Color(255, 255, 255, (int)(fadein * 255)));
                spriteBatch.End();
                spriteBatch.Begin();
            }
        }
    }
}
