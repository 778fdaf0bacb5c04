/*
 * Hosts the game loop and runs a timed show off the total game clock: the intro scene for the
 * first 24 seconds, the scrolling scene until 82 seconds, then exit. The constructor publishes
 * itself through the static G, which Introbg and LRWorld read for content and screen size, so both
 * are built in LoadContent after construction. Draw opens one sprite batch and hands it to each
 * active scene in turn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame3
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        public GraphicsDeviceManager graphics;
        public SpriteBatch spriteBatch;

        Introbg intro;

        Texture2D rainbow;
        Rectangle r1;
        Rectangle r2;
        SpriteFont font;
        Song music;

        /// <summary>
        /// Set once in the constructor; any read of G before a Game1 exists returns null.
        /// </summary>
        private static Game1 g;
        public static Random Random = new Random();
        public static Game1 G { get { return g; } }

        public int Width = 1280;
        public int Height = 720;

        LRWorld lrw;

        public bool showIntro = false;
        public bool showCrazy = false;
        public bool showGame = false;
        public bool showEnd = false;

        public Game1()
        {
            g = this;
            graphics = new GraphicsDeviceManager(this);
            Width = 1280;
            Height = 720;
            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferHeight = Height;
            graphics.PreferredBackBufferWidth = Width;
            
            graphics.IsFullScreen = true;
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            lrw = new LRWorld();
            music = Content.Load<Song>("music");
            font = Content.Load<SpriteFont>("Spritefont1");
            intro = new Introbg();
            rainbow = Content.Load<Texture2D>("rainbow");
            r1 = new Rectangle(0, 0, 3840, 720);
            r2 = new Rectangle(0, 0, 3840, 720);

            MediaPlayer.Play(music);
        }


        protected override void UnloadContent()
        {

        }

        private bool exit = false;

        double t;

        protected override void Update(GameTime gameTime)
        {
            t = gameTime.TotalGameTime.TotalSeconds;
            // The exit flag is set by the timeline below, so the app quits on the Update after the
            // one where t passes 82.
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || exit || Keyboard.GetState().IsKeyDown(Keys.Escape))
                Exit();

            // Bounds are strict, so at exactly 24 s neither scene updates that frame.
            if (t > 0 && t < 24)
            {
                showIntro = true;
                intro.Update(t);
            }

            // The show flags are only ever set, so after 24 s the intro is still drawn, frozen at
            // its last state, beneath the game scene.
            if (t > 24 && t < 82)
            {
                showGame = true;
                lrw.Update(t);
            }

            if (t > 82)
                exit = true;

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            spriteBatch.Begin();

            if (showIntro)
                intro.Draw(spriteBatch);

            if (showGame)
                lrw.Draw(spriteBatch);

            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
