/*
 * Runs the main scrolling scene: a tiled background and fence scroll left, a bobbing dolphin
 * animates near the left, and star and flyby sprites spawn about twice a second, update and are
 * culled. Late on, a large image sweeps across and, once near the left edge, switches on a black
 * overlay. Update derives all state from absolute time t.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace WindowsGame3
{
    public class LRWorld
    {
        Texture2D bg;
        Texture2D black;
        Rectangle bgRect;
        Rectangle bgRect2;

        Texture2D fence;
        Rectangle fRect;
        Rectangle fRect2;
        Rectangle mugge;
        Texture2D muggetex;

        Rectangle dolphin = new Rectangle(200, Game1.G.Height / 2, 200, 115);

        List<Texture2D> dolphinFrames = new List<Texture2D>();

        public List<Texture2D> SpriteTextures;

        public List<Texture2D> flybyTextures;

        public List<Sprite> Stuff = new List<Sprite>();

        float addPulsatorTime;

        /// <summary>
        /// Seconds between Update calls; last starts at 0, so the first call yields elapsed equal
        /// to t, about 24.
        /// </summary>
        double elapsed;
        double last;

        int dolphinFrame;

        bool drawblack = false;

        public LRWorld()
        {
            bg = Game1.G.Content.Load<Texture2D>("scrollerbg");
            bgRect = new Rectangle(0, 0, 3840, 720);
            bgRect2 = new Rectangle(0, 0, 3840, 720);

            fence = Game1.G.Content.Load<Texture2D>("fence");
            fRect = new Rectangle(0, 0, 3840, 720);
            fRect2 = new Rectangle(0, 0, 3840, 720);

            SpriteTextures = new List<Texture2D>();
            flybyTextures = new List<Texture2D>();

            SpriteTextures.Add(Game1.G.Content.Load<Texture2D>("star1"));
            SpriteTextures.Add(Game1.G.Content.Load<Texture2D>("star2"));
            SpriteTextures.Add(Game1.G.Content.Load<Texture2D>("star3"));
            SpriteTextures.Add(Game1.G.Content.Load<Texture2D>("star4"));

            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("df0"));
            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("df1"));
            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("df2"));
            dolphinFrames.Add(Game1.G.Content.Load<Texture2D>("df1"));

            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("f0"));
            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("f1"));
            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("f2"));
            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("f3"));
            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("f4"));
            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("f5"));
            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("f6"));
            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("f7"));

            flybyTextures.Add(Game1.G.Content.Load<Texture2D>("mugge"));
            muggetex = Game1.G.Content.Load<Texture2D>("mugge");
            mugge = new Rectangle(1700, 0, 610, 635);

            black = Game1.G.Content.Load<Texture2D>("black2");
        }

        public void Update(double t)
        {
            dolphin.Y = (int)(300 + (Math.Sin(t * 5)) * 20);

            elapsed = t - last;
            last = t;

            // Speed jumps from 500 to 800 px/s after 50 s; the loop wraps X into 0..3839, so t =
            // 30 gives -15000 + 4 × 3840 = 360.
            bgRect.X = (int)(t * -500);
            if (t > 50)
                bgRect.X = (int)(t * -800);
            while (bgRect.X < 0)
                bgRect.X += 3840;

            // The second copy sits one width to the left, so the pair always covers the whole
            // screen.
            bgRect2.X = bgRect.X - 3840;

            // Same formula as the background, so the fence scrolls in step with it and is drawn in
            // front.
            fRect.X = (int)(t * -500);
            if (t > 50)
                fRect.X = (int)(t * -800);
            while (fRect.X < 0)
                fRect.X += 3840;

            fRect2.X = bgRect.X - 3840;

            if (t > 70)
            {
                // Before 70 s the image waits at x = 1700, off screen; afterwards it moves 500
                // px/s and wraps into 0..Width. At t = 71, X = -35500 + 28 × 1280 = 340, and it
                // first drops below 200 at about 71.3 s.
                mugge.X = (int)(t * -500);

                while (mugge.X < 0)
                    mugge.X += Game1.G.Width;

                if (mugge.X < 200)
                    drawblack = true;
            }

            // Two frames per second over df0, df1, df2, df1, so the animation swings back and
            // forth.
            dolphinFrame = (int)(t * 2) % 4;

            // The first batch arrives on the first call, since addPulsatorTime starts at 0.
            if (t - addPulsatorTime > 0.5)
            {
                addPulsatorTime = (float)t;

                // (int)t % 3 picks star1 to star3, and (int)t % 8 picks f0 to f7; Random.Next
                // excludes its upper bound, so speeds are 5 to 7 and 3 to 7 px per frame.
                Stuff.Add(new Pulsator(SpriteTextures[(int)t % 3]));
                Stuff.Add(new FlyingBy(SpriteTextures[(int)t % 3], Game1.Random.Next(5, 8)));
                Stuff.Add(new FlyingBy(flybyTextures[(int)t % 8], Game1.Random.Next(3, 8)));
            }
            foreach (Sprite sprite  in Stuff)
                sprite.Update(elapsed, t);

            // Removal uses a separate index loop because changing the list inside the foreach
            // above would throw; i-- revisits the slot the next sprite shifted into.
            for (int i = 0; i < Stuff.Count; i++)
            {
                Sprite s = Stuff[i];
                if (s.Dead)
                {
                    Stuff.Remove(s);
                    i--;
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(bg, bgRect, Color.White);
            spriteBatch.Draw(bg, bgRect2, Color.White);
            foreach (Sprite sprite in Stuff)
                sprite.Draw(spriteBatch);
            spriteBatch.Draw(dolphinFrames[dolphinFrame], dolphin, Color.White);
            spriteBatch.Draw(fence, fRect, Color.White);
            spriteBatch.Draw(fence, fRect2, Color.White);

            spriteBatch.Draw(muggetex, mugge, Color.White);

            if (drawblack)
                spriteBatch.Draw(black, new Vector2(0, 0), Color.White);
        }
    }
}
