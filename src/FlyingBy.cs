/*
 * Spawns just right of the 1280-wide screen at a random height, moves left while spinning and
 * throbbing with the shared pulse, and marks itself dead once past x = -100.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame3
{
    public class FlyingBy : Sprite
    {
        float speed;
        float rotate;
        float scale;
        public FlyingBy(Texture2D tex, float speed) : base(tex)
        {
            this.speed = speed;
            this.tex = tex;
            pos = new Vector2(1300, Game1.Random.Next(0, Game1.G.Height));
        }

        public override void Update(double elapsed, double t)
        {
            // elapsed is seconds since the last frame, so this turns half a revolution
            // per second.
            rotate -= (float)(elapsed * Math.PI);
            // Moves a fixed number of pixels per call, not scaled by elapsed, so its travel speed
            // follows the frame rate.
            pos.X -= speed;

            if (pos.X < -100)
                Dead = true;

            scale = (float)(2 + Sprite.pulse(t));
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            // Scale runs 2 to 3, so dividing by 3 draws it at two thirds to full size, rotated
            // about the texture center.
            spriteBatch.Draw(tex, pos, null, Color.White, rotate, new Vector2(tex.Width / 2, tex.Height / 2), scale / 3, SpriteEffects.None, 0f);
        }
    }
}
