using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Classes
{
    /// <summary>
    /// Очки (молекулы) - отображает количество очков за ход
    /// </summary>
    public class Scores
    {

        public List<Score> scores = new List<Score>();

        /// <summary>
        /// Добавить очки
        /// </summary>
        /// <param name="score"></param>
        public void Add(Score score)
        {
            // Zero gains are not shown as floating numbers.
            if (score.score != 0)
            {
                scores.Add(score);
            }
        }

        /// <summary>
        /// Обновление
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // Backwards so removal does not skip entries; removed scores are not updated that
            // frame.
            for (int i = scores.Count - 1; i >= 0; i--)
            {
                if (scores[i].needToRemove)
                {
                    scores.RemoveAt(i);
                    continue;
                }
                scores[i].Update(gameTime);
            }
        }

        /// <summary>
        /// Отрисовать
        /// </summary>
        /// <param name="gameTime"></param>
        public void Draw(GameTime gameTime)
        {
            for (int i = 0; i < scores.Count; i++)
            {
                scores[i].Draw(gameTime);
            }
        }
    }
}
