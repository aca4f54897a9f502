/*
 * Keeps a list of particle controllers and drives them each frame. Update advances every
 * controller and drops one only after it is flagged needRemove and its particles are gone, so live
 * particles finish their lifetime. Draw renders each controller through the shared SpriteBatch and
 * returns the render target created at construction.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BririNix.Managers.Particles
{
    public class ParticlesManager
    {

        #region Поля
        private RenderTarget2D renderTarget;
        private List<ParticleController> particleControllers;
        #endregion

        #region Конструктор
        public ParticlesManager()
        {
            //Инициализация рендервыбираторов(RenderTarget2D)
            renderTarget = new RenderTarget2D(MainGame.spriteBatch.GraphicsDevice, (int)MainGame.NativeResolution.X, (int)MainGame.NativeResolution.Y);
            //Инициализация контроллеров
            particleControllers = new List<ParticleController>();
        }
        #endregion

        #region Методы
        /// <summary>
        /// Добавить контроллер
        /// </summary>
        /// <param name="particleController">Контроллер для добавления</param>
        public void Add(ParticleController particleController)
        {
            //Добавление контроллера
            particleControllers.Add(particleController);
        }

        /// <summary>
        /// Обновление
        /// </summary>
        /// <param name="gameTime"></param>
        public void Update(GameTime gameTime)
        {
            // Walking backwards lets RemoveAt drop an entry without shifting the ones still to be
            // visited.
            for (int i = particleControllers.Count - 1; i >= 0; i--)
            {
                //Если контроллер необходимо удалить и он равен нулю..
                if ((particleControllers[i].needRemove) && (particleControllers[i].particles.Count == 0))
                {
                    particleControllers.RemoveAt(i);
                    continue;
                }
                //Метод обновления контроллера
                particleControllers[i].Update(gameTime);
            }
        }

        /// <summary>
        /// Рисует
        /// </summary>
        /// <param name="gameTime"></param>
        /// <returns></returns>
        public RenderTarget2D Draw(GameTime gameTime)
        {
            for (int i = particleControllers.Count - 1; i >= 0; i--)
            {
                // Controllers draw in reverse order of insertion, so the earliest added ends up on
                // top; the caller must have begun MainGame.spriteBatch beforehand.
                particleControllers[i].Draw(MainGame.spriteBatch);
            }

            //Возвращаем цель рендеринга
            return renderTarget;
        }
        #endregion
    }
}
