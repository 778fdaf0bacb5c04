/*
 * Drives Game1 through its demo timeline by setting the game time directly and asserting on pixels
 * that a draw puts into an off-screen target. Clock runs one frame on construction; At then feeds
 * Update a chosen absolute second, Frame and Batch render and read back, and Of gives the
 * reference colour of a texture's top-left texel. Tests that build their own LRWorld still create
 * a Clock first, so a running game and its GraphicsDevice exist around it. CentredStar pins a
 * Pulsator to the middle of the screen so that its drawn width can be counted along row 360.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace WindowsGame3.Tests
{
    /// <summary>
    /// Game1 after its first frame, with the clock in the test's hands: At runs one Update at
    /// that second of the timeline; Frame and Batch read back what a draw puts on the screen.
    /// </summary>
    public class Clock : Game1
    {
        public Clock()
        {
            // Every test starts from a game that has already run a frame, which is the state the
            // Start test checks.
            RunOneFrame();
        }

        public void At(double seconds)
        {
            // The first argument is the total game time and the second is the elapsed step, so
            // repeated At(4) calls move per-update motion by one 1/60 s step each while the
            // timeline stays at 4 s.
            Update(new GameTime(TimeSpan.FromSeconds(seconds), TimeSpan.FromSeconds(1.0 / 60)));
        }

        Color[] Render(Action draw)
        {
            using (var target = new RenderTarget2D(GraphicsDevice, Width, Height))
            {
                GraphicsDevice.SetRenderTarget(target);
                // Clearing to Transparent leaves alpha 0 wherever nothing is drawn, which the
                // backdrop and star tests rely on.
                GraphicsDevice.Clear(Color.Transparent);
                draw();
                // The target is unbound before its pixels are read back.
                GraphicsDevice.SetRenderTarget(null);
                // Pixels come back row by row, so (x, y) sits at y * Width + x; at 1280 wide,
                // (300, 330) is index 422700.
                var pixels = new Color[Width * Height];
                target.GetData(pixels);
                return pixels;
            }
        }

        public Color Frame(int x, int y)
        {
            // A default GameTime is enough here because the tests sample frames that come after a
            // timed Update.
            return Render(() => Draw(new GameTime()))[y * Width + x];
        }

        public Color[] Batch(Action<SpriteBatch> draw)
        {
            // Wraps the caller's drawing in Begin/End on the game's own sprite batch and returns
            // the whole buffer.
            return Render(() => { spriteBatch.Begin(); draw(spriteBatch); spriteBatch.End(); });
        }

        /// <summary>The colour of an asset's flat placeholder texture.</summary>
        public Color Of(string asset)
        {
            var texel = new Color[1];
            // Only one texel is read, because the placeholder textures are flat.
            Content.Load<Texture2D>(asset).GetData(0, new Rectangle(0, 0, 1, 1), texel, 0, 1);
            return texel[0];
        }
    }

    public class CentredStar : Pulsator
    {
        public CentredStar(Texture2D tex) : base(tex)
        {
            // This is the centre of a 1280 by 720 screen, so row 360 passes through the star.
            pos = new Vector2(640, 360);
        }
    }

    public class DemoTests
    {
        /// <summary>
        /// Opaque black, which differs from the transparent clear colour used when nothing is
        /// drawn.
        /// </summary>
        static readonly Color Black = new Color(0, 0, 0, 255);

        [Fact]
        public void Start_LoadsContentPlaysMusicAndRunsAFrameFullScreen()
        {
            using (var game = new Clock())
            {
                Assert.Same(game, Game1.G);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);
                Assert.True(game.graphics.IsFullScreen);
                Assert.Equal(1280, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(720, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.True(game.showIntro);
            }
        }

        [Fact]
        public void Intro_FadesInThenWalkerWalksInAndLeavesAndBackdropsSwapAndStay()
        {
            using (var game = new Clock())
            {
                game.At(1);
                // Halfway through the fade-in, the backdrop's blue channel is about half of the
                // texture's, with ±2 allowed for rounding.
                Assert.InRange(game.Frame(30, 300).B, game.Of("bg").B / 2 - 2, game.Of("bg").B / 2 + 2);
                // 3 px an update from x=-700: after 100 updates its right edge is at x=18.
                for (int i = 0; i < 100; i++)
                    game.At(4);
                // Pixel 5 lies left of the walker's right edge at 18 and pixel 30 lies right of
                // it.
                Assert.Equal(game.Of("d4"), game.Frame(5, 300));
                Assert.Equal(game.Of("bg"), game.Frame(30, 300));
                game.At(7);
                Assert.Equal(game.Of("bg2"), game.Frame(30, 300));
                game.At(11);
                Assert.Equal(game.Of("bg3"), game.Frame(5, 300));
                game.At(14);
                // At 14 s bg3 is still on screen, which shows that the backdrop stays.
                Assert.Equal(game.Of("bg3"), game.Frame(5, 300));
                game.At(16);
                Assert.Equal(game.Of("splash1"), game.Frame(5, 300));
                game.At(21);
                Assert.Equal(game.Of("splash2"), game.Frame(5, 300));
                game.At(23.5);
                // At 23.5 s the scroller has not yet started, while at 25 s it has.
                Assert.False(game.showGame);
            }
        }

        [Fact]
        public void Scroller_StartsAfter24sAndEndsUnderTheBlackFrameOnceMuggeHasCrossed()
        {
            using (var game = new Clock())
            {
                game.At(25);
                Assert.True(game.showGame);
                game.At(70.5);
                // The centre is still visible at 70.5 s and is black by 71.3 s.
                Assert.NotEqual(Black, game.Frame(640, 360));
                game.At(71.3);
                Assert.Equal(Black, game.Frame(640, 360));
            }
        }

        [Fact]
        public void Quit_EndsOnTheFrameAfter82Seconds()
        {
            using (var game = new Clock())
            {
                bool exiting = false;
                game.Exiting += (sender, args) => exiting = true;
                game.At(81);
                // A real frame follows each At, because the game ends on the frame after the
                // update.
                game.RunOneFrame();
                Assert.False(exiting);
                game.At(83);
                game.RunOneFrame();
                Assert.True(exiting);
            }
        }

        [Fact]
        public void Scroller_SpawnsThreeSpritesEveryHalfSecondAndRemovesTheDead()
        {
            using (var game = new Clock())
            {
                var world = new LRWorld();
                // The first update spawns a batch of three sprites: one star and two fly-bys.
                world.Update(25);
                Assert.Single(world.Stuff.OfType<Pulsator>());
                Assert.Equal(2, world.Stuff.OfType<FlyingBy>().Count());
                // A star lives 20–70 updates; a fly-by at 3–7 px an update passes x=-100 within 467.
                for (int i = 1; i <= 80; i++)
                    world.Update(25 + i * 0.0005);
                // The 80 updates cover only 0.04 s, which is well short of the next half-second
                // spawn, so the stars have died and only the fly-bys remain.
                Assert.Equal(2, world.Stuff.OfType<FlyingBy>().Count());
                Assert.Equal(2, world.Stuff.Count);
                for (int i = 81; i <= 470; i++)
                    world.Update(25 + i * 0.0005);
                Assert.Empty(world.Stuff);
                // Two fly-bys side by side pass x=-100 on the same update; both go at once.
                world.Stuff.Add(new FlyingBy(world.flybyTextures[0], 5));
                world.Stuff.Add(new FlyingBy(world.flybyTextures[0], 5));
                // A fixed 25.3 s never reaches the next half-second, so no new sprites appear
                // while the pair crosses.
                for (int i = 0; i < 281; i++)
                    world.Update(25.3);
                Assert.Empty(world.Stuff);
                world.Update(25.6);
                // At 25.6 s the next half-second mark has passed, so exactly one new batch of
                // three appears.
                Assert.Equal(3, world.Stuff.Count);
            }
        }

        [Theory]
        [InlineData(25)]
        [InlineData(60)]
        public void Scroller_BackdropWrapsSoThatItAlwaysCoversTheScreen(double t)
        {
            using (var game = new Clock())
            {
                var world = new LRWorld();
                world.Update(t);
                // The sprites are removed so that only what Draw paints besides them, including
                // the backdrop, reaches the corners.
                world.Stuff.Clear();
                var pixels = game.Batch(world.Draw);
                Assert.Equal(255, pixels[0].A);
                // Opaque first and last pixels mean the wrapped backdrop reaches both corners at
                // either scroll offset.
                Assert.Equal(255, pixels[1280 * 720 - 1].A);
            }
        }

        [Fact]
        public void Scroller_SwimmerPlaysItsFramesInTheOrder0121()
        {
            using (var game = new Clock())
            {
                var world = new LRWorld();
                var seen = new Color[4];
                for (int i = 0; i < 4; i++)
                {
                    world.Update(30 + i * 0.5);
                    world.Stuff.Clear();
                    // Samples taken half a second apart land on successive swimmer frames at (300,
                    // 330).
                    seen[i] = game.Batch(world.Draw)[330 * 1280 + 300];
                }
                Assert.Equal(seen[1], seen[3]);
                // For the frame order 0, 1, 2, 1, the second and fourth samples match and three
                // distinct colours appear.
                Assert.Equal(3, seen.Distinct().Count());
            }
        }

        [Fact]
        public void Pulsator_ScaleFollowsThePulseOfTheTimeSinceStart()
        {
            using (var game = new Clock())
            {
                var star = new CentredStar(game.Content.Load<Texture2D>("star1"));
                // As LRWorld calls it: the frame's elapsed time, then the time since start. pulse
                // peaks at 1 at 0.09375 s, so the 32 px star is drawn 96 px wide.
                star.Update(1.0 / 60, 0.09375);
                var pixels = game.Batch(star.Draw);
                // The number of opaque pixels across row 360 is the drawn width: 32 px times a
                // scale of 3.
                Assert.Equal(96, Enumerable.Range(360 * 1280, 1280).Count(i => pixels[i].A > 0));
            }
        }
    }
}
