/*
 * Builds one course of platforms and a target, then runs it. Each Update counts the timer down,
 * moves the player, updates every platform and the target, and lands the player on any platform it
 * has just crossed from above. The public timer, player and targetPos are read and set from
 * outside; targetPos is copied from the target after each update. Draw layers the background,
 * platforms, target and player, then the time left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Project1
{
    public class Gameplay
    {
        Texture2D background;
        Texture2D playerTexture;
        Texture2D platformTexture;
        Texture2D targetTexture;
        SpriteFont text;
        List<Sprites> platforms;
        Sprites target;
        public Player player;
        /// <summary>
        /// Counts updates left, one per Update. Draw shows it divided by 60 with integer division,
        /// so 3600 shows 60 and 3599 shows 59.
        /// </summary>
        public int timer = 3600;
        public Vector2 targetPos;
        public Vector2 playerPos = new Vector2(50, 800);
        private int platformY = 900;
        private int gap = 200;
        /// <summary>
        /// Platforms are laid left to right with a gap between them: the first spans 0 to 1200, the
        /// second starts at 1400, and the last spans 10100 to 11200.
        /// </summary>
        private int[] platformWidths = new int[] { 1200, 600, 450, 700, 500, 400, 650, 500, 600, 450, 550, 400, 500, 1100 };
        public Gameplay(ContentManager Content)
        {
            background = Content.Load<Texture2D>("Images/bg_space_seamless");
            playerTexture = Content.Load<Texture2D>("Images/player");
            platformTexture = Content.Load<Texture2D>("Images/platform");
            targetTexture = Content.Load<Texture2D>("Images/target");
            text = Content.Load<SpriteFont>("Fonts/Montserrat");
            // The player's rectangle takes the first third of the texture's width and its full
            // height.
            player = new Player(playerTexture, playerPos, new Rectangle(0, 0, playerTexture.Width / 3, playerTexture.Height));

            platforms = new List<Sprites>();
            int platformX = 0;
            foreach (int width in platformWidths)
            {
                platforms.Add(new Sprites(platformTexture, new Vector2(platformX, platformY), new Rectangle(platformX, platformY, width, platformTexture.Height)));
                platformX += width + gap;
            }
            // After the loop platformX is 11400, one gap past the last platform. The target's
            // right edge therefore lines up with that platform's end at 11200, and its bottom sits
            // on the platform tops.
            int targetX = platformX - gap - targetTexture.Width;
            int targetY = platformY - targetTexture.Height;
            target = new Sprites(targetTexture, new Vector2(targetX, targetY), new Rectangle(targetX, targetY, targetTexture.Width, targetTexture.Height));
            targetPos = target.position;
        }

        public void Update(GameTime gameTime)
        {
            timer--;
            player.Update(gameTime);
            bool onPlatform = false;
            foreach (Sprites platform in platforms)
            {
                platform.UpdatePlatform(gameTime);
                float feet = player.position.Y + player.rectangle.Height;
                // Lands a player only if it is moving down or still, overlaps the platform
                // horizontally, and has feet at or below the top now but at or above it one
                // velocity step back. Example: height 100, top 900, velocity 5 and feet at 903
                // pass (898 <= 900), and Y is set to 800.
                if (player.velocity.Y >= 0 && player.rectangle.Right > platform.rectangle.Left && player.rectangle.Left < platform.rectangle.Right
                    && feet >= platform.position.Y && feet - player.velocity.Y <= platform.position.Y)
                {
                    player.position.Y = platform.position.Y - player.rectangle.Height;
                    onPlatform = true;
                }
            }
            target.UpdatePlatform(gameTime);
            targetPos = target.position;

            // Set after every platform is checked, so one match is enough; with no match the
            // player is marked as jumping.
            player.isOnGround = onPlatform;
            if (!onPlatform)
            {
                player.isJumping = true;
            }
        }

        public void Draw(SpriteBatch _spriteBatch)
        {
            _spriteBatch.Draw(background, new Vector2(0, 0), new Rectangle(0, 0, background.Width * 2, background.Height * 2), Color.White);
            foreach (Sprites platform in platforms)
            {
                platform.Draw(_spriteBatch);
            }
            target.Draw(_spriteBatch);
            player.Draw(_spriteBatch);
            _spriteBatch.DrawString(text, "Time left: " + timer / 60, new Vector2(50, 50), Color.White);
        }
    }
}
