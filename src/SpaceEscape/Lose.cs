/*
 * Shows the death screen: a tiled space background, an orange-red title and two centred buttons,
 * Retry and Menu. Update hit-tests the mouse and the R key against the two button rectangles,
 * writes the next state into the static SpaceEscape.currentGameState and plays a click. Draw
 * reuses the rectangles, mouse point and hover flag left by the last Update to choose which label
 * gets the bolder hover font. SpaceEscape calls Update only while the state is Lose.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;

namespace Project1
{
    /// <summary>
    /// Built once by SpaceEscape.Initialize, and every asset it draws is loaded in the constructor.
    /// </summary>
    public class Lose
    {
        Texture2D background;
        Texture2D button;
        SpriteFont text;
        SpriteFont title;
        SpriteFont hoverFont;
        SoundEffect click;
        /// <summary>
        /// Top edges of the Retry and Menu buttons in screen pixels. Update's hit rectangles and
        /// Draw's sprites and labels all read these values, so a button and its click area move
        /// together.
        /// </summary>
        private int buttonOneY = 500;
        private int buttonTwoY = 700;
        private Rectangle textRectAgain;
        private Rectangle textRectMenu;
        private MouseState currentMouseState;
        private Point mousePosition;
        private Color color;
        private bool hoverEffect;
        public Lose(ContentManager Content)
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
            // Left edge that centres the button on screen: for a 400-pixel button on the
            // 1920-pixel screen, 960 - 200 = 760. It is rebuilt every frame from screenWidth.
            int middle = SpaceEscape.screenWidth / 2 - button.Width / 2;
            textRectAgain = new Rectangle(middle, buttonOneY, button.Width, button.Height);
            textRectMenu = new Rectangle(middle, buttonTwoY, button.Width, button.Height);
            currentMouseState = Mouse.GetState();
            mousePosition = new Point(currentMouseState.X, currentMouseState.Y);
            // Branch order matters here. R is checked only when the mouse is not over Retry, and
            // it is checked before Menu, so R wins over a hovered Menu. The R branch leaves
            // hoverEffect as it was.
            if (textRectAgain.Contains(mousePosition))
            {
                hoverEffect = true;
                // SpaceEscape already replaced gameplay through RestartGame when it entered Lose,
                // so switching to Game here starts a fresh run.
                if (currentMouseState.LeftButton == ButtonState.Pressed)
                {
                    SpaceEscape.currentGameState = SpaceEscape.GameState.Game;
                    click.Play();
                }
            }
            else if (Keyboard.GetState().IsKeyDown(Keys.R))
            {
                SpaceEscape.currentGameState = SpaceEscape.GameState.Game;
                click.Play();
            }
            else if (textRectMenu.Contains(mousePosition))
            {
                hoverEffect = true;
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
            // The source rectangle is twice the texture's size. With the LinearWrap sampler that
            // SpaceEscape.Draw begins the batch with, the texture repeats to fill it.
            _spriteBatch.Draw(background, new Vector2(0, 0), new Rectangle(0, 0, background.Width * 2, background.Height * 2), Color.White);
            int middle = SpaceEscape.screenWidth / 2 - button.Width / 2;
            _spriteBatch.Draw(button, new Vector2(middle, buttonOneY), Color.White);
            _spriteBatch.Draw(button, new Vector2(middle, buttonTwoY), Color.White);

            var loseMeasure = title.MeasureString("You died. :(");
            var loseMeasureVector = new Vector2(loseMeasure.X / 2, loseMeasure.Y / 2);
            float loseMeasureVectorX = SpaceEscape.screenWidth / 2 - loseMeasureVector.X;
            
            var retryMeasure = text.MeasureString("Retry");
            var retryMeasureVector = new Vector2(retryMeasure.X / 2, retryMeasure.Y / 2);
            float retryMeasureVectorX = SpaceEscape.screenWidth / 2 - retryMeasureVector.X;
            
            var menuMeasure = text.MeasureString("Menu");
            var menuMeasureVector = new Vector2(menuMeasure.X / 2, menuMeasure.Y / 2);
            float menuMeasureVectorX = SpaceEscape.screenWidth / 2 - menuMeasureVector.X;

            _spriteBatch.DrawString(title, "You died. :(", new Vector2(loseMeasureVectorX, 200), Color.OrangeRed);

            // Centres the label vertically inside its button: half the button height (integer
            // division) plus the button top, minus half the text height.
            float retryMeasureVectorY = button.Height / 2 + buttonOneY - retryMeasureVector.Y;
            float menuMeasureVectorY = button.Height / 2 + buttonTwoY - menuMeasureVector.Y;

            // Hover is checked again against the mouse point stored by Update, so only the label
            // under the cursor switches to the semibold font in MidnightBlue.
            if (hoverEffect && textRectAgain.Contains(mousePosition))
            {
                color = Color.MidnightBlue;
                _spriteBatch.DrawString(hoverFont, "Retry", new Vector2(retryMeasureVectorX, retryMeasureVectorY), color);
                _spriteBatch.DrawString(text, "Menu", new Vector2(menuMeasureVectorX, menuMeasureVectorY), Color.White);
            }
            else if (hoverEffect && textRectMenu.Contains(mousePosition))
            {
                color = Color.MidnightBlue;
                _spriteBatch.DrawString(text, "Retry", new Vector2(retryMeasureVectorX, retryMeasureVectorY), Color.White);
                _spriteBatch.DrawString(hoverFont, "Menu", new Vector2(menuMeasureVectorX, menuMeasureVectorY), color);
            }
            else
            {
                _spriteBatch.DrawString(text, "Retry", new Vector2(retryMeasureVectorX, retryMeasureVectorY), Color.White);
                _spriteBatch.DrawString(text, "Menu", new Vector2(menuMeasureVectorX, menuMeasureVectorY), Color.White);
            }
        }
    }
}
