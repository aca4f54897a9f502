using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Managers.Particles
{
    /// <summary>
    /// Spawns and owns a list of particles that share one texture, lifetime and fade rate.
    /// </summary>
    public class ParticleController
    {

        #region Поля

        //Список партиклов
        public List<Particle> particles;
        //Состояние
        public bool needRemove;
        //Число инициализации случайных чисел
        private Random random;
        //Текстура для партикла
        private Texture2D texture;
        //Прозрачность
        private float alphaVel;
        //Время жизни
        private int ttl = 20;
        //Размер частицы
        private float size = 1f;
        //Количество
        private int particleCount = 1;
        #endregion


        #region Конструктор
        public ParticleController(Texture2D _texture, int _ttl = 10, float _alphaVel = 0f, float _size = 1f, int _particleCount = 1)
        {
            texture = _texture;
            ttl = _ttl;
            alphaVel = _alphaVel;
            size = _size;
            particleCount = _particleCount;
            
            //Инициализация партиклов
            particles = new List<Particle>();
            
            //Инициализация случайных чисел
            random = new Random();
            
            LoadContent();
        }
        #endregion

        public void LoadContent()
        {
            
        }

        /// <summary>
        /// создаем двигатель ракеты
        /// </summary>
        /// <param name="position"></param>
        public void EngineRocket(Vector2 position)
        {
            for (int i = 0; i < particleCount; i++)
            {
                // Random direction with speed 0.6 pixels per update; AngleToV2 flips Y so angles
                // run counterclockwise on screen.
                Vector2 velocity = AngleToV2((float)(random.NextDouble() * MathHelper.TwoPi), 0.6f);
                float angle = 0, angularVelocity = 0, sizeVel = 0;


                // Spawn offset is -30..29 on each axis (Next excludes the upper bound); size is
                // 0.1 to 0.4 of the base size.
                GenerateNewParticle(texture, position + new Vector2(random.Next(-30, 30), random.Next(-30, 30)),
                    velocity, angle, angularVelocity, size * (random.Next(1, 5) / 10f), ttl, sizeVel, alphaVel);
            }
        }

        /// <summary>
        /// Инициализация партикла
        /// </summary>
        /// <param name="texture"></param>
        /// <param name="position"></param>
        /// <param name="velocity"></param>
        /// <param name="angle"></param>
        /// <param name="angularVelocity"></param>
        /// <returns></returns>
        private Particle GenerateNewParticle(Texture2D texture, Vector2 position,
            Vector2 velocity, float angle, float angularVelocity, float size, 
            int ttl, float sizeVel, float alphaVel)
        {
            //Созадем партикл
            Particle particle = new Particle(texture, position, velocity,
                angle, angularVelocity, size, ttl, sizeVel, alphaVel);
            //добавляем в список
            particles.Add(particle);
            return particle;
        }

        /// <summary>
        /// обновление
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            //цикл обновлений
            for (int i = 0; i < particles.Count; i++)
            {
                //обновление с апдейта класса партикл
                particles[i].Update();

                //удаляем партиклы размер которых стал меньше или равен нулю
                if ((particles[i].Size <= 0) || (particles[i].TTL <= 0))
                {
                    // Stepping back one keeps the loop from skipping the element that slides into
                    // slot i.
                    particles.RemoveAt(i);
                    i--;
                }
            }
        }

        /// <summary>
        /// Рисуем эффекты
        /// </summary>
        /// <param name="spriteBatch">="В нем будет рисоваться сам эффект"</param>
        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < particles.Count; i++)
            {
                //создание эффекта частиц
                particles[i].Draw(spriteBatch);
            }
        }

        //переводит угол и длину в вектор
        public Vector2 AngleToV2(float angle, float length)
        {
            // Y is negated because screen Y grows downward; e.g. angle pi/2, length 1 gives (0,
            // -1), straight up.
            Vector2 returnVector = Vector2.Zero;
            returnVector.X = (float)Math.Cos(angle) * length;
            returnVector.Y = -(float)Math.Sin(angle) * length;
            return returnVector;
        }
    }
}
