/*
 * Shows the credits screen: a centred title and five text lines over the background, with a Back
 * button below them. Every frame, Update rebuilds the button's hit rectangle, samples the mouse
 * and records whether it is over the button. Draw uses that record to choose how the label looks.
 * Clicking inside the button returns the shared game state to Menu with a click sound.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Project1
{
    public class Credits
    {
        Texture2D background;
        Texture2D button;
        SpriteFont text;
        SpriteFont title;
        SpriteFont hoverFont;
        SoundEffect click;
        /// <summary>
        /// This button has the same 700 top as the controls screen's button, so the tests click
        /// (960, 750) on both screens.
        /// </summary>
        private int buttonY = 700;
        private Rectangle textRectButton;
        private MouseState currentMouseState;
        private Point mousePosition;
        private Color color;
        private bool hoverEffect;
        private string[] lines = new string[]
        {
            "Made with MonoGame",
            "Montserrat by Julieta Ulanovsky and the Montserrat Project Authors",
            "Press Start 2P by Cody \"CodeMan38\" Boisclair",
            "Fonts under the SIL Open Font License 1.1",
            "Art and sound are placeholders"
        };
        public Credits(ContentManager Content)
        {
            background = Content.Load<Texture2D>("Images/bg_space_seamless");
            button = Content.Load<Texture2D>("Images/button");
            text = Content.Load<SpriteFont>("Fonts/Montserrat");
            title = Content.Load<SpriteFont>("Fonts/PressStart2P");
            hoverFont = Content.Load<SpriteFont>("Fonts/Montserrat-SemiBold");
            click = Content.Load<SoundEffect>("Sounds/Menu Selection Click");
        }

        public void Update(GameTime gameTime)
        {
            // The rectangle is rebuilt every frame from the current screen width and button size,
            // not once in the constructor.
            int middle = SpaceEscape.screenWidth / 2 - button.Width / 2;
            textRectButton = new Rectangle(middle, buttonY, button.Width, button.Height);
            currentMouseState = Mouse.GetState();
            mousePosition = new Point(currentMouseState.X, currentMouseState.Y);
            if (textRectButton.Contains(mousePosition))
            {
                hoverEffect = true;
                // A held button counts as well as a new press: the state change and the sound
                // repeat on every frame the button is down while the mouse stays inside.
                if (currentMouseState.LeftButton == ButtonState.Pressed)
                {
                    SpaceEscape.currentGameState = SpaceEscape.GameState.Menu;
                    click.Play();
                }
            }
            else
            {
                hoverEffect = false;
            }
        }

        public void Draw(SpriteBatch _spriteBatch)
        {
            _spriteBatch.Draw(background, new Vector2(0, 0), new Rectangle(0, 0, background.Width * 2, background.Height * 2), Color.White);
            int middle = SpaceEscape.screenWidth / 2 - button.Width / 2;
            _spriteBatch.Draw(button, new Vector2(middle, buttonY), Color.White);

            var titleMeasure = title.MeasureString("Credits");
            float titleMeasureX = SpaceEscape.screenWidth / 2 - titleMeasure.X / 2;
            _spriteBatch.DrawString(title, "Credits", new Vector2(titleMeasureX, 200), Color.OrangeRed);

            for (int i = 0; i < lines.Length; i++)
            {
                var lineMeasure = text.MeasureString(lines[i]);
                float lineMeasureX = SpaceEscape.screenWidth / 2 - lineMeasure.X / 2;
                // Rows start at 320 and step by 60, so the fifth line sits at 560, above the
                // button at 700.
                _spriteBatch.DrawString(text, lines[i], new Vector2(lineMeasureX, 320 + i * 60), Color.White);
            }

            var buttonMeasure = text.MeasureString("Back");
            var buttonMeasureVector = new Vector2(buttonMeasure.X / 2, buttonMeasure.Y / 2);
            float buttonMeasureVectorX = SpaceEscape.screenWidth / 2 - buttonMeasureVector.X;
            // Adding half the button's height to its top and subtracting half the label's height
            // puts the label's middle on the button's middle; the half height is rounded down.
            float buttonMeasureVectorY = button.Height / 2 + buttonY - buttonMeasureVector.Y;
            // The hovered label is drawn in the semibold font in midnight blue, at the spot
            // measured with the regular font.
            if (hoverEffect && textRectButton.Contains(mousePosition))
            {
                color = Color.MidnightBlue;
                _spriteBatch.DrawString(hoverFont, "Back", new Vector2(buttonMeasureVectorX, buttonMeasureVectorY), color);
            }
            else
            {
                _spriteBatch.DrawString(text, "Back", new Vector2(buttonMeasureVectorX, buttonMeasureVectorY), Color.White);
            }
        }
    }
}
