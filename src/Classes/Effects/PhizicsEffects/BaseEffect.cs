using Microsoft.Xna.Framework;

namespace BririNix.Classes.Effects.PhizicsEffects
{
    /// <summary>
    /// Base Effect
    /// </summary>
    public class BaseEffect
    {
        //Минимальный размер
        internal Vector2 min;
        //Максимальный размер
        internal Vector2 max;
        //Состояние эффекта
        internal bool run;
        //Результат выполенения эффекта
        internal Vector2 effectResult;
        //Скорость эффекта
        internal float speed;
        //Направление эффекта
        internal bool direction = true;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="_min">минимальный размер</param>
        /// <param name="_max">максимальный размер</param>
        public BaseEffect(Vector2 _min, Vector2 _max)
        {
            min = _min;
            max = _max;
        }

        /// <summary>
        /// Reports true before the first Run as well as after the effect ends.
        /// </summary>
        public bool Finished()
        {
            return !run;
        }

        public void Reset()
        {
            //Если в ЛЕВУЮ сторону
            if (direction)
            {
                //устанавливаем минимум
                effectResult = min;
            }
            else
            {
                //устанавливаем максимум
                effectResult = max;
            }
        }

        /// <summary>
        /// Запуск
        /// </summary>
        public void Run(float _speed = 0.8f, bool _direction = true, bool startRandom = false)
        {
            speed = _speed;
            direction = _direction;

            if (startRandom)
            {
                // Starts partway toward max: with max 1 and a divisor of 5..9, the start is 0.8 to
                // about 0.89.
                effectResult = max - (max / MainGame.rnd.Next(5, 10));
            }
            else
            {
                if (direction)
                {
                    effectResult = min;
                }
                else
                {
                    effectResult = max;
                }
            }

            //Состояние
            run = true;
        }

        /// <summary>
        /// Обновление
        /// </summary>
        /// <param name="gameTime"></param>
        /// <returns></returns>
        public virtual Vector2 Update(GameTime gameTime)
        {
            return effectResult;
        }
    }
}
