/*
 * Moves a breakout ball by its velocity times the elapsed game time on each Update and reverses
 * one velocity component when the caller reports a bounce. Callers test overlap with CollideWith,
 * then call HitObject with a surface code or HitPlayer with the paddle offset. Update marks the
 * ball dead once it passes a vertical limit, and the enemyShot flag chooses which limit applies.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
 
namespace RolePlaying
{
    /// <summary>
    /// Ball for the breakout mini-game. Velocity is in pixels per millisecond of game time,
    /// and negative Y moves up the screen.
    /// </summary>
    class BreakoutBall
    {
        public Vector2 position;
        public Rectangle rect;
        public Vector2 velocity;
        public Texture2D image;
        public bool alive;
        public bool enemyShot;
        int bossPos;
        /// <summary>
        /// Vector2 is a value type, so each ball gets its own copy of this start point, and moving
        /// the ball never changes it.
        /// </summary>
        static Vector2 initPosition = new Vector2(50f,230f);
        static Vector2 standardVelocity = new Vector2(0.2f, 0.2f);
        Random random = new Random();
        /// <summary>
        /// These codes are what HitObject expects: 1 is the ceiling, 2 a wall, 3 a piece.
        /// </summary>
        static int CEILING = 1;
        static int WALL = 2;
        static int PIECE = 3;
        /// <summary>
        /// A new ball starts live at (50, 230) and moves right and down at 0.2 px/ms on each axis.
        /// </summary>
        public BreakoutBall(Texture2D ballImg)
        {
            image = ballImg;
            position = initPosition;
            rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
            alive = true;
            velocity = standardVelocity;
        }

        /// <summary>
        /// This leaves image null, which is only harmless because Update skips balls whose alive
        /// flag is false.
        /// </summary>
        public BreakoutBall()
            {
                alive = false;
            }

        /// <summary>
        /// The ceiling and pieces reverse vertical motion and walls reverse horizontal motion. Any
        /// other code leaves the velocity unchanged.
        /// </summary>
        public void HitObject(int type)
        {
            if(type == CEILING || type == PIECE)
            {
                velocity.Y = -velocity.Y;
            }
            else if (type == WALL)
            {
                velocity.X = -velocity.X;
            }
        }

        public void HitPlayer(float distFromCenter)
        {
            // Math.Abs makes the ball always leave the paddle upward. Each paddle hit also adds
            // 0.02 to its speed, e.g. 0.2 becomes -0.22, then -0.24.
            velocity.Y = -(Math.Abs(velocity.Y) + 0.02f);
            // The offset is added straight to the speed in px/ms, so the caller must scale it: 0.2
            // plus 0.05 gives 0.25, and a negative offset can turn the ball back.
            velocity.X = velocity.X + distFromCenter;
        }

        public void Update(GameTime gameTime)
        {
            if (alive)
            {
                // Scaling by elapsed milliseconds keeps speed independent of frame rate: at 0.2
                // px/ms, a 16 ms frame moves the ball 3.2 px.
                position.X += velocity.X * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                position.Y += velocity.Y * (float)gameTime.ElapsedGameTime.TotalMilliseconds;
                // The rectangle is rebuilt from the truncated position after each move, so
                // CollideWith sees the new spot.
                rect = new Rectangle((int)position.X, (int)position.Y, image.Width, image.Height);
                // Player balls die above Y = -100 and enemy balls below Y = 1000. No horizontal
                // limit is checked.
                if (!enemyShot)
                {
                    if (position.Y < -100)
                    {
                        alive = false;
                    }
                }
                else
                {
                    if (position.Y > 1000)
                    {
                        alive = false;
                    }
                }
            }
        }

        public bool CollideWith(Rectangle objectRect)
        {
            return rect.Intersects(objectRect);
        }
    } 
}
