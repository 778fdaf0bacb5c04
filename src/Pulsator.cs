/*
 * A star that appears at a random on-screen spot, throbs at two to three times its size with the
 * shared pulse, and dies when its life runs out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame3
{
    public class Pulsator : Sprite
    {
        double scale = 1;
        public Pulsator(Texture2D tex) : base(tex)
        {
            Life = Game1.Random.Next(2, 8);
            this.tex = tex;
            pos = new Vector2(Game1.Random.Next(0, Game1.G.Width), Game1.Random.Next(0, Game1.G.Height));
        }

        public override void Update(double elapsed, double t)
        {
            // Life drops 0.1 per call, not per second, so a life of 5 lasts about 50 frames.
            Life -= 0.1f;
            if (Life < 0)
                Dead = true;

            scale = 2+Sprite.pulse(t);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(tex, pos, null, Color.White, 0f, new Vector2(tex.Width/2, tex.Height/2), (float)scale, SpriteEffects.None, 0f);
        }
    }
}
