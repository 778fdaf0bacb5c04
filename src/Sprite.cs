/*
 * Base for scene sprites: it holds texture, position, life and the Dead flag LRWorld uses to cull,
 * and supplies a shared beat pulse.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame3
{
    public class Sprite
    {
        protected Texture2D tex;
        protected Vector2 pos;
        protected float Life;
        public bool Dead = false;
        public Sprite(Texture2D tex)
        {
            this.tex = tex;
        }

        public virtual void Update(double elapsed, double t)
        {

        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(tex, pos, Color.White);
        }

        public static double pulse(double time)
        {
            // A sine at 160/60 Hz, with negative halves clipped to 0 and raised to the 8th power,
            // gives a sharp 0-to-1 spike every 0.375 s.
            return Math.Pow(Math.Max(0.0, Math.Sin(time * 2 * Math.PI * 160.0 / 60.0)), 8);
        }
    }
}
