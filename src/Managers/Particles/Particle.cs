using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Managers.Particles
{
    /// <summary>
    /// One sprite particle, advanced a fixed step per Update call rather than by elapsed time.
    /// </summary>
    public class Particle
    {
        //Текстура
        public Texture2D Texture { get; set; }
        //Позиция частины
        public Vector2 Position { get; set; }
        //Скорость частины
        public Vector2 Velocity { get; set; }
        //Угол частины
        public float Angle { get; set; }
        //Скорость поворота
        public float AngularVelocity { get; set; }
        //Цвет деатели
        public Color Color { get; set; }
        //Размер частицы
        public float Size { get; set; }
        //Размер скорости изменения
        public float SizeVel { get; set; }
        //Изменния прозрачности
        public float AlphaVel { get; set; }

        //TTL - это время жизни частицы, после каждого обновления этого значение уменьшается
        public int TTL { get; set; }

        //Прозрачность
        private float alpha = 1f;

        //Центр частицы
        private Vector2 particleOrigin = Vector2.Zero;

        #region Конструктор
        public Particle(Texture2D texture, Vector2 position, Vector2 velocity, 
            float angle, float angularVelocity, float size, int ttl, float sizeVel,
            float alphaVel)
        {
            Texture = texture;
            Position = position;
            Velocity = velocity;
            Angle = angle;
            Color = Color.White;
            AngularVelocity = angularVelocity;
            Size = size;
            SizeVel = sizeVel;
            AlphaVel = alphaVel;
            // TTL counts Update calls, so lifetime depends on frame rate.
            TTL = ttl;

            //Задать координаты
            particleOrigin = new Vector2(Texture.Width, Texture.Height) / 2f;
        }
        #endregion

        /// <summary>
        /// Обновление
        /// </summary>
        public void Update()
        {
            //Уменьшение TTL
            TTL--;
            //изменяет позицию частицы
            Position += Velocity;
            //изменяет угол наклона 
            Angle += AngularVelocity;
            //размер
            Size += SizeVel;
            //и прозрачность частицы
            alpha -= AlphaVel;
        }

        /// <summary>
        /// Рисует партикл
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Draw(SpriteBatch spriteBatch)
        {
            // Alpha is never clamped; once AlphaVel has taken it below zero the colour multiplier
            // is negative.
            spriteBatch.Draw(Texture, Position, null,
                Color * alpha, Angle,
                particleOrigin, Size, SpriteEffects.None, 0f);
        }
    }
}
