/*
 * Runs the main menu: a scrolling space background, a title image and three stacked buttons
 * labelled Start, Credits and Exit. LoadContent loads the assets, builds the sprites and fixes the
 * three hit rectangles once, so it must run after screenWidth is set and before the first Update
 * or Draw. Update hit-tests the mouse, and on a left press it switches the shared game state or
 * raises SpaceEscape.exitGame; it also advances the scroll counter. Draw paints the background,
 * then the sprites, then the labels, using the hover state left by Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.Collections.Generic;

namespace Project1
{
    /// <summary>
    /// Only the Draw override is used from Sprites. The texture, position and rectangle passed to
    /// the base are never read by this class's drawing.
    /// </summary>
    public class Menu : Sprites
    {
        List<Sprites> listOfSprites;
        Texture2D background;
        Texture2D button;
        Texture2D title;
        SpriteFont text; 
        SpriteFont hoverFont;
        SoundEffect click;
        /// <summary>
        /// Top edges of the three buttons, 200 pixels apart. The sprites, the hit rectangles and
        /// the label placement all use these values.
        /// </summary>
        private int buttonOneY = 400;
        private int buttonTwoY = 600;
        private int buttonThreeY = 800;
        private Rectangle textRectGame;
        private Rectangle textRectCredits;
        private Rectangle textRectExit;
        private MouseState currentMouseState;
        private Point mousePosition;
        private bool hoverEffect;
        private Color color;
        /// <summary>
        /// Decremented once per Update and negated as the source X in Draw. After 10 updates it is
        /// -10, and the source window starts at X = 10.
        /// </summary>
        private int scrollingBackground;
        public Menu(Texture2D texture, Vector2 position, Rectangle rectangle) : base(texture, position, rectangle)
        {        
            this.texture = texture;
            this.position = position;
            this.rectangle = rectangle;
        }

        public void LoadContent(ContentManager Content)
        {
            background = Content.Load<Texture2D>("Images/bg_space_seamless");
            button = Content.Load<Texture2D>("Images/button");
            title = Content.Load<Texture2D>("Images/Title");
            text = Content.Load<SpriteFont>("Fonts/Montserrat");
            hoverFont = Content.Load<SpriteFont>("Fonts/Montserrat-SemiBold");
            click = Content.Load<SoundEffect>("Sounds/Menu Selection Click");
            // Centred left edges for the buttons and the title. They are computed once here, so
            // later changes to screenWidth are not picked up.
            int middle = SpaceEscape.screenWidth / 2 - button.Width /2;
            int titleMiddle = SpaceEscape.screenWidth / 2 - title.Width / 2;
            // The sprites are drawn in list order: the title first, then the three button
            // backgrounds. Draw puts the text labels on top of them afterwards.
            listOfSprites = new List<Sprites>()
            {
                new Sprites(title, new Vector2(titleMiddle, 150), new Rectangle(0,0,title.Width,title.Height)),
                new Sprites(button, new Vector2(middle, buttonOneY), new Rectangle(0,0,button.Width,button.Height)),
                new Sprites(button, new Vector2(middle, buttonTwoY), new Rectangle(0,0,button.Width,button.Height)),
                new Sprites(button, new Vector2(middle, buttonThreeY), new Rectangle(0,0,button.Width,button.Height))
        };

            // The hit rectangles line up with the button sprites because both use middle, the same
            // Y constants and the same button size.
            textRectGame = new Rectangle(middle, buttonOneY, button.Width, button.Height);
            textRectCredits = new Rectangle(middle, buttonTwoY, button.Width, button.Height);
            textRectExit = new Rectangle(middle, buttonThreeY, button.Width, button.Height);
        }
        

        public void Update(GameTime gameTime)
        {
            currentMouseState = Mouse.GetState();
            mousePosition = new Point(currentMouseState.X, currentMouseState.Y);
            if (textRectGame.Contains(mousePosition))
            {
                hoverEffect = true;
                // Start leads to the Controls state, not straight into Game.
                if (currentMouseState.LeftButton == ButtonState.Pressed)
                {
                    SpaceEscape.currentGameState = SpaceEscape.GameState.Controls;
                    click.Play();
                }
            }
            else if (textRectCredits.Contains(mousePosition))
            {
                hoverEffect = true;
                if (currentMouseState.LeftButton == ButtonState.Pressed)
                {
                    SpaceEscape.currentGameState = SpaceEscape.GameState.Credits;
                    click.Play();
                }
            }
            else if (textRectExit.Contains(mousePosition))
            {
                // exitGame follows the left button while the mouse is on Exit and is cleared in
                // every other case. SpaceEscape.Update reads it after this call and quits when it
                // is true.
                hoverEffect = true;
                if (currentMouseState.LeftButton == ButtonState.Pressed)
                {
                    SpaceEscape.exitGame = true;
                    click.Play();
                }
                else
                {
                    SpaceEscape.exitGame = false;
                }
            }
            else
            {
                hoverEffect = false;
                SpaceEscape.exitGame = false;
            }

            // Runs on every Update whatever the hover case. The wrap sampler turns the growing
            // offset into a repeating scroll.
            scrollingBackground--;
        }
        public override void Draw(SpriteBatch _spriteBatch)
        {
            // Negating the falling counter moves the source window to the right, so the background
            // appears to slide left. The doubled width and height rely on LinearWrap to tile the
            // texture.
            _spriteBatch.Draw(background, new Vector2(0, 0), new Rectangle(-scrollingBackground, 0, background.Width * 2, background.Height * 2), Color.White);
            foreach (Sprites sprites in listOfSprites)
            {
                sprites.Draw(_spriteBatch);
            }

            // Each label is centred horizontally on the screen and vertically on its button, using
            // half its measured size.
            var textMeasure = text.MeasureString("Start");
            var textMeasureVector = new Vector2(textMeasure.X / 2, textMeasure.Y / 2);
            float textMeasureVectorX = SpaceEscape.screenWidth / 2 - textMeasureVector.X;

            var creditMeasure = text.MeasureString("Credits");
            var creditMeasureVector = new Vector2(creditMeasure.X / 2, creditMeasure.Y / 2);
            float creditMeasureVectorX = SpaceEscape.screenWidth / 2 - creditMeasureVector.X;

            var exitMeasure = text.MeasureString("Exit");
            var exitMeasureVector = new Vector2(exitMeasure.X / 2, exitMeasure.Y / 2);
            float exitMeasureVectorX = SpaceEscape.screenWidth / 2 - exitMeasureVector.X;

            float textMeasureVectorY = button.Height / 2 + buttonOneY - textMeasureVector.Y;
            float creditMeasureVectorY = button.Height / 2 + buttonTwoY - creditMeasureVector.Y;
            float exitMeasureVectorY = button.Height / 2 + buttonThreeY - exitMeasureVector.Y;
            
            // Checked again against the stored mouse point, so only the hovered label gets the
            // bolder MidnightBlue font.
            if (hoverEffect && textRectGame.Contains(mousePosition))
            {
                color = Color.MidnightBlue;
                _spriteBatch.DrawString(hoverFont, "Start", new Vector2(textMeasureVectorX, textMeasureVectorY), color);
                _spriteBatch.DrawString(text, "Credits", new Vector2(creditMeasureVectorX, creditMeasureVectorY), Color.White);
                _spriteBatch.DrawString(text, "Exit", new Vector2(exitMeasureVectorX, exitMeasureVectorY), Color.White);
            }
            else if (hoverEffect && textRectCredits.Contains(mousePosition))
            {
                color = Color.MidnightBlue;
                _spriteBatch.DrawString(text, "Start", new Vector2(textMeasureVectorX, textMeasureVectorY), Color.White);
                _spriteBatch.DrawString(hoverFont, "Credits", new Vector2(creditMeasureVectorX, creditMeasureVectorY), color);
                _spriteBatch.DrawString(text, "Exit", new Vector2(exitMeasureVectorX, exitMeasureVectorY), Color.White);
            }
            else if (hoverEffect && textRectExit.Contains(mousePosition))
            {
                color = Color.MidnightBlue;
                _spriteBatch.DrawString(text, "Start", new Vector2(textMeasureVectorX, textMeasureVectorY), Color.White);
                _spriteBatch.DrawString(text, "Credits", new Vector2(creditMeasureVectorX, creditMeasureVectorY), Color.White);
                _spriteBatch.DrawString(hoverFont, "Exit", new Vector2(exitMeasureVectorX, exitMeasureVectorY), color);
            }
            else 
            {
                _spriteBatch.DrawString(text, "Start", new Vector2(textMeasureVectorX, textMeasureVectorY), Color.White);
                _spriteBatch.DrawString(text, "Credits", new Vector2(creditMeasureVectorX, creditMeasureVectorY), Color.White);
                _spriteBatch.DrawString(text, "Exit", new Vector2(exitMeasureVectorX, exitMeasureVectorY), Color.White);
                
                color = Color.White;
            }            
        }
    }
}
