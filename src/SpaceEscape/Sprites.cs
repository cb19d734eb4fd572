/*
 * Base sprite that holds a texture, a screen position and a rectangle. Draw uses only the
 * rectangle's size, taken from the texture's top-left corner, as its source.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Project1
{
    public class Sprites
    {
        public Texture2D texture;
        public Vector2 position;
        public Rectangle rectangle;
        public Sprites(Texture2D texture, Vector2 position, Rectangle rectangle)
        {
            this.texture = texture;
            this.position = position;
            this.rectangle = rectangle;
        }

        /// <summary>
        /// Platforms move left 1 pixel per call, 3 once gameplay.timer is at or below 2700, and 5
        /// at or below 900. position and rectangle move by the same amount.
        /// </summary>
        public void UpdatePlatform(GameTime gameTime)
        {
            position.X--;
            rectangle.X--;
            if (SpaceEscape.gameplay.timer <= 2700)
            {
                position.X -= 2;
                rectangle.X -= 2;
            }
            if (SpaceEscape.gameplay.timer <= 900)
            {
                position.X -= 2;
                rectangle.X -= 2;
            }
        }
        public virtual void Draw(SpriteBatch _spriteBatch)
        {
            _spriteBatch.Draw(texture, position, new Rectangle(0, 0, rectangle.Width, rectangle.Height), Color.White);
        }
    }
}
