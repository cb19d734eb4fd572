/*
 * Hosts the game loop and a static state machine that every screen shares. The screens change the
 * public static currentGameState, and Update and Draw dispatch on it to the matching screen
 * object. After dispatching, Update checks the current Gameplay for a timeout, a fast fall or
 * reaching the target, switches to Lose or Win, and replaces the Gameplay through RestartGame.
 * exitGame, raised by the menu, ends the program from here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Project1
{
    public class SpaceEscape : Game
    {
        private GraphicsDeviceManager _graphics;
        private SpriteBatch _spriteBatch;
        /// <summary>
        /// Screen size copied from the back-buffer settings in Initialize; the screens read these
        /// values to centre their content.
        /// </summary>
        public static int screenWidth;
        public static int screenHeight;
        Texture2D background;
        public static int timer;
        public static bool exitGame;
        public enum GameState
        {
            Menu,
            Game,
            Credits,
            Exit,
            Win, 
            Lose,
            Controls
        }
        public static GameState currentGameState;
        Menu menu;
        Credits credits;
        Lose lose;
        Win win;
        Controls controls;
        public static Player player;
        public static Gameplay gameplay;
        public SpaceEscape()
        {
            _graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void Initialize()
        {
            currentGameState = GameState.Menu;
            timer = 3600;
            exitGame = false;
            credits = new Credits(Content);
            lose = new Lose(Content);
            win = new Win(Content);
            gameplay = new Gameplay(Content);
            controls = new Controls(Content);
            // The size is set before base.Initialize, which in MonoGame calls LoadContent.
            // Menu.LoadContent therefore already sees 1920 when it fixes its button positions.
            _graphics.PreferredBackBufferWidth = 1920;
            _graphics.PreferredBackBufferHeight = 1080;
            screenWidth = _graphics.PreferredBackBufferWidth;
            screenHeight = _graphics.PreferredBackBufferHeight;
            _graphics.ApplyChanges();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            background = Content.Load<Texture2D>("Images/bg_space_seamless");
            // Menu needs a loaded texture for its constructor, and its LoadContent then loads the
            // rest of its assets.
            menu = new Menu(background, new Vector2(0,0), new Rectangle(0, 0, background.Width, background.Height));
            menu.LoadContent(Content);
        }

        protected override void Update(GameTime gameTime)
        {
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || Keyboard.GetState().IsKeyDown(Keys.Escape))
                Exit();


            switch (currentGameState)
            {
                case GameState.Menu:
                    menu.Update(gameTime);
                    break;
                case GameState.Lose:
                    lose.Update(gameTime);
                    break;
                case GameState.Win:
                    win.Update(gameTime);
                    break;
                case GameState.Credits:
                    credits.Update(gameTime);
                    break;
                case GameState.Game:
                    gameplay.Update(gameTime);
                    break;
                case GameState.Controls:
                    controls.Update(gameTime);
                    break;
            }

            // These checks run in every state, not only during Game. Each one that fires replaces
            // gameplay, so the next frame tests a fresh run.
            if (gameplay.timer == 0)
            {
                currentGameState = GameState.Lose;
                RestartGame();
            }

            // A downward velocity of 20 counts as a loss. Starting from rest and gaining 0.15 per
            // frame, that takes about 134 frames.
            if (gameplay.player.velocity.Y >= 20 && timer != 0)
            {
                currentGameState = GameState.Lose;
                RestartGame();
            }

            // Reaching or passing targetPos.X counts as a win.
            if (gameplay.player.position.X >= gameplay.targetPos.X)
            {
                currentGameState = GameState.Win;
                RestartGame();
            }


            if (exitGame == true)
            {
                Exit();
            }
            else
            {
                exitGame = false;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Builds a new Gameplay and sets its start position to (50, 800) and its timer to 3600.
        /// The old Gameplay and its player are dropped.
        /// </summary>
        public void RestartGame() 
        {
            gameplay = new Gameplay(Content);
            gameplay.playerPos = new Vector2(50, 800);
            gameplay.timer = 3600;
        }
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            var deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Runs every frame in every state, before any drawing. It turns the player's rectangle
            // into a sheet frame that Player.Draw uses as its source.
            gameplay.player.PlayerAnimation(deltaTime);

            // LinearWrap lets the screens pass source rectangles larger than a texture so that the
            // texture tiles, and the backgrounds rely on this.
            _spriteBatch.Begin(SpriteSortMode.Deferred,  null, SamplerState.LinearWrap, null, null, null, null);
            switch (currentGameState)
            {
                case GameState.Menu:
                    menu.Draw(_spriteBatch);
                    break;
                case GameState.Credits:
                    credits.Draw(_spriteBatch);
                    break;
                case GameState.Lose:
                    lose.Draw(_spriteBatch);
                    break;
                case GameState.Win:
                    win.Draw(_spriteBatch);
                    break;
                case GameState.Game:
                    gameplay.Draw(_spriteBatch);
                    break;
                case GameState.Controls:
                    controls.Draw(_spriteBatch);
                    break;
            }
            _spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
