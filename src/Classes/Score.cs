/*
 * Floating "+N" label for points gained. It drifts upward at 50 pixels per second and stays fully
 * opaque for 400 ms after its first Update. It then fades over about one second and sets
 * needToRemove, and the owning Scores list drops it on its next Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Classes
{
    /// <summary>
    /// Очки (молекулы)
    /// </summary>
    public class Score
    {

        public bool needToRemove;
        public int score;

        //Прозрачность
        private float alpha = 1f;

        //Позици
        private Vector2 position = Vector2.Zero;

        private Vector2 origin = Vector2.Zero;

        //цвет
        private Color color;

        //скорость
        private Vector2 speed = new Vector2(0, 50);

        //время показа
        private double showTime;

        //масштаб
        private Vector2 scale = new Vector2(1f);

        public Score(int _score, Color _color, Vector2 _position, float _scale = 1f)
        {
            score = _score;
            color = _color;
            position = _position - new Vector2(0, 20);
            scale = new Vector2(_scale);
        }

        /// <summary>
        /// Обновление
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            //получать время отображения
            if (showTime == 0)
            {
                // The start time comes from the first Update, not from construction, so the 400 ms
                // hold counts from when the label first updates.
                showTime = gameTime.TotalGameTime.TotalMilliseconds;
            }

            //Источник координат
            Vector2 scoreOrigin = MainGame.smallGameFont.MeasureString("+" + score.ToString());
            // Half the measured text size centres the label on its position; it is recomputed each
            // frame from the current score.
            origin = scoreOrigin / 2;

            //Обновить позиция
            position -= speed * (float)gameTime.ElapsedGameTime.TotalSeconds;

            //Обноить прозрачность
            if (gameTime.TotalGameTime.TotalMilliseconds - showTime > 4 * 100)
            {
                // Alpha loses elapsed seconds each frame, so from 1 it reaches 0 in about one
                // second; clamping at 0 leaves the drawn colour fully transparent.
                alpha -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (alpha <= 0)
                {
                    needToRemove = true;
                    alpha = 0f;
                }
            }
        }

        /// <summary>
        /// Отрисовать
        /// </summary>
        /// <param name="gameTime"></param>
        public void Draw(GameTime gameTime)
        {
            //Отрисовать очки - молекулы
            MainGame.spriteBatch.DrawTextLine(MainGame.smallGameFont, "+" + score.ToString(), Color.Transparent, color * alpha, scale, 0f, position, origin, SpriteBatchExtension.TextStyle.Bordered);
        }
    }
}
