/*
 * Moves and animates the player sprite. Update reads A and D for horizontal motion scaled by frame
 * time, clamps the sprite to the screen width, calls Jump for vertical motion, and then rebuilds
 * rectangle from the position using one third of the texture width. PlayerAnimation, which
 * SpaceEscape.Draw calls, then rewrites rectangle's X and Y as a frame offset in the sprite sheet,
 * and the overridden Draw uses that offset as its source.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Project1
{
    public class Player : Sprites
    {
        public bool isOnGround = true;
        public float speed = 200;
        public Vector2 velocity;
        public float gravity;
        public bool isJumping;

        private float animationSpeed = 3;
        private float animationIndex;
        private Animationtype animationType;
        /// <summary>
        /// Frame counts for each Animationtype, indexed in the enum's declaration order.
        /// </summary>
        private int[] animationTypeFramesCount = new int[] { 2, 3, 1};

        public Player(Texture2D texture, Vector2 position, Rectangle rectangle) : base(texture, position, rectangle)
        {
            this.texture = texture;
            this.position = position;
            this.rectangle = rectangle;
        }
        public override void Draw(SpriteBatch _spriteBatch)
        {
            _spriteBatch.Draw(texture, position, rectangle, Color.White);
        }

        public void Update(GameTime gameTime)
        {
            var deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (Keyboard.GetState().IsKeyDown(Keys.D))
            {
                position.X += speed * deltaTime;
            }
            
            if (Keyboard.GetState().IsKeyDown(Keys.A))
            {
                position.X -= speed * deltaTime;
            }
            // Keeps the whole sprite on screen: X stays between 0 and screenWidth minus the
            // sprite's width.
            if (position.X <= 0)
            {
                position.X = 0; 
            }
            else if (position.X + rectangle.Width >= SpaceEscape.screenWidth)
            {
                position.X = SpaceEscape.screenWidth - rectangle.Width;
            }

            Jump(deltaTime);

            rectangle = new Rectangle((int)position.X, (int)position.Y, texture.Width / 3, texture.Height);
        }


        public void Jump (float deltaTime)
        {
            // Vertical motion is per frame and not scaled by deltaTime. Starting at -6 and gaining
            // 0.15 per frame, the rise stops after 40 frames. The 10-pixel lift is applied on the
            // jump frame itself.
            if (Keyboard.GetState().IsKeyDown(Keys.Space) && !isJumping && isOnGround)
            {
                position.Y -= 10;
                velocity.Y = -6;
                isJumping = true;
                isOnGround = false;
            }
            else if (isJumping && !isOnGround)
            {
                velocity.Y += gravity;
            }

            // Gravity is assigned after it is used above, so no gravity is added on the jump
            // frame; 0.15 is first added on the next frame.
            if (isOnGround)
            {
                gravity = 0;
                velocity.Y = 0;
                isJumping = false;
            }
            else if (!isOnGround)
            {
                gravity = 0.15f;
            }
            position += velocity;
        }

        public void PlayerAnimation(float deltaTime)
        {
            // The index grows at 3 frames per second and restarts at 0 once it passes the frame
            // count for the current type. Its whole part picks the column in the sheet, and the
            // type picks the row.
            animationIndex += animationSpeed * deltaTime;
            if (animationIndex > animationTypeFramesCount[(int)animationType])
            {
                animationIndex = 0;
            }
            rectangle.X = (int)animationIndex * rectangle.Width;
            rectangle.Y = (int)animationType * rectangle.Height;
        }

        enum Animationtype
        {
            StandStill,
            RunRightLeft,
            RunRightRight
        }
    }
}
