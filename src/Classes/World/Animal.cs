/*
 * Models four growing creatures, one per spell color, shown in a row. Animals.AddPercent turns a
 * score into percent for the matching creature through the Percent setter. The first time a
 * creature's percent rises above 0, that setter shows an evolution message, enables its spell and
 * switches the creature to its enabled sprite. Each Animals.Update checks whether a creature's
 * rounded percent has reached 100; if so it resets it, adds one to that color's spell count, shows
 * a message and plays a sound, then lets the creature animate.
 */
using BririNix.Classes.Effects.PhizicsEffects;
using BririNix.Classes.World;
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using BririNix.Classes.Message;
namespace BririNix.Classes.World
{
    public class Animal
    {
        public float rotation;
        public Vector2 scale = new Vector2(1);
        public bool isEnabled;
        public Rectangle sourceRectangle = Rectangle.Empty;
        /// <summary>
        /// Raw field behind Percent; Animals.Update writes it directly to reset it to 0, which
        /// skips the setter's text measuring and jump.
        /// </summary>
        public float percent;

        public SpellColors color = SpellColors.Green;
        public Vector2 position = Vector2.Zero;
        Vector2 animalSize = new Vector2(90);
        Vector2 animalOrigin = new Vector2(45, 50);
        Vector2 backgroundOrigin = new Vector2(105) / 2;
        public Vector2 percentPosition = new Vector2(0, 40);
        public Vector2 percentOrigin;
        public Vector2 percentScale = Vector2.One;

        JumpScaleEffect jumpEffectScale, jumpEffectPercent;
        Vector2 tScale = Vector2.One;
        Color borderColor = Color.Black * 0.2f;

        public float Percent
        {
            get { return percent; }
            set
            {
                percent = value;
                // The text is measured again on every change so it stays centred on
                // percentPosition, and the text jump replays each time.
                Vector2 percentSize = MainGame.verySmallGemeFont.MeasureString(GetPercent());
                percentOrigin = percentSize / 2;
                jumpEffectPercent.Run(1.6f, true);

                if (percent > 0)
                {
                    // Only the first positive value triggers the message and enables the spell;
                    // later changes find isEnabled already true.
                    if (!isEnabled)
                    {
                        switch (color)
                        {
                            case SpellColors.Silver:
                                MainGame.message.Show(MessageType.EvoSilver, "", "", 4000, true);
                                World.spells.silverSpell.isEnabled = true;
                                break;
                            case SpellColors.Green:
                                MainGame.message.Show(MessageType.EvoGreen, "", "", 4000, true);
                                World.spells.greenSpell.isEnabled = true;
                                break;
                            case SpellColors.Orange:
                                MainGame.message.Show(MessageType.EvoOrange, "", "", 4000, true);
                                World.spells.orangeSpell.isEnabled = true;
                                break;
                            case SpellColors.Violet:
                                MainGame.message.Show(MessageType.EvoViolet, "", "", 4000, true);
                                World.spells.violetSpell.isEnabled = true;
                                break;
                        }
                    }

                    isEnabled = true;
                }
            }
        }

        public Animal()
        {
            // Built from the starting scale of (1, 1); scale itself is rewritten in each Update.
            jumpEffectScale = new JumpScaleEffect(scale, scale + new Vector2(0.2f));
            jumpEffectPercent = new JumpScaleEffect(percentScale, percentScale + new Vector2(0.2f));
            // The setter calls jumpEffectPercent.Run and measures with MainGame.verySmallGemeFont,
            // so the effect must be built first and the font loaded before any Animal is created.
            // Since 0 is not above 0, nothing is enabled here. A color given in an object
            // initializer is applied only after this constructor returns.
            Percent = 0;
        }

        public void Update(GameTime gameTime)
        {
            // Next(0, 50) yields 0 to 49, so about one frame in 50 starts a new idle jump, and
            // only once the previous one has finished.
            if (MainGame.rnd.Next(0, 50) == 1 && jumpEffectScale.Finished()) jumpEffectScale.Run(0.05f);

            // Frames are 90-pixel cells: column 0 when not enabled and 90 when enabled, with the
            // row given by the integer value of color times 90.
            sourceRectangle = new Rectangle(isEnabled ? (int)animalSize.X : 0, (int)(animalSize.Y * (int)color), (int)animalSize.X, (int)animalSize.Y);

            tScale = jumpEffectScale.Update(gameTime);
            // Percent adds half its fraction to the size: at 50 percent the creature is 0.25
            // larger than the jump scale.
            scale = tScale + new Vector2(Percent / 100) / 2;
            // The tilt follows the jump: while tScale.X is 1 the rotation is 0, and a tScale.X of
            // 1.1 gives -0.1 radians.
            rotation = 1 - tScale.X;

            // The percent text only pulses once the creature is enabled; before that percentScale
            // stays at its last value.
            if (isEnabled) percentScale = jumpEffectPercent.Update(gameTime);
        }

        public void Draw(GameTime gameTime)
        {
            // The backdrop is centred on position by its 52.5-pixel origin; the creature adds
            // percentScale.X - 1 to its scale, so the percent text's jump also enlarges it.
            MainGame.spriteBatch.Draw(MainGame.instance.animalsBackgroundTexture, position, null, Color.White, 0f, backgroundOrigin, Vector2.One, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
            MainGame.spriteBatch.Draw(MainGame.instance.animalsTexture, position, sourceRectangle, Color.White, rotation, animalOrigin, scale + new Vector2(percentScale.X - 1), Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0f);
           
            if (isEnabled) MainGame.spriteBatch.DrawTextLine(MainGame.verySmallGemeFont, GetPercent(), borderColor, Color.White, percentScale, 0f, position + percentPosition, percentOrigin, SpriteBatchExtension.TextStyle.Bordered);
        }

        string GetPercent()
        {
            // F0 rounds to a whole number, so 99.6 shows as 100%.
            return String.Format("{0:F0}%", Percent);
        }
    }


    public class Animals
    {
        public Animal silverAnimal, greenAnimal, orangeAnimal, violetAnimal;
        List<Animal> animals;
        public Animals()
        {
            int offset = 110;
            Vector2 start = new Vector2(120, 50);
            animals = new List<Animal>();

            animals.Add(silverAnimal = new Animal() { color = SpellColors.Silver });
            // Each position is set after its Add, so Count is already 1 for the first creature: x
            // is 230, 340, 450 and 560, all at y 50.
            silverAnimal.position = new Vector2(start.X + offset * (animals.Count), start.Y);

            animals.Add(greenAnimal = new Animal() { color = SpellColors.Green });
            greenAnimal.position = new Vector2(start.X + offset * (animals.Count), start.Y);

            animals.Add(orangeAnimal = new Animal() { color = SpellColors.Orange });
            orangeAnimal.position = new Vector2(start.X + offset * (animals.Count), start.Y);

            animals.Add(violetAnimal = new Animal() { color = SpellColors.Violet });
            violetAnimal.position = new Vector2(start.X + offset * (animals.Count), start.Y);
        }

        public void AddPercent(CellColors color, int score)
        {
            // Each score point is worth 0.2 percent, so a score of 50 adds 10; a color with no
            // case here changes nothing.
            float divide = 0.2f;

            switch (color)
            {
                case CellColors.Silver:
                    silverAnimal.Percent += divide * score;
                    break;
                case CellColors.Green:
                    greenAnimal.Percent += divide * score;
                    break;
                case CellColors.Orange:
                    orangeAnimal.Percent += divide * score;
                    break;
                case CellColors.Violet:
                    violetAnimal.Percent += divide * score;
                    break;
            }
        }

        public void Update(GameTime gameTime)
        {
            foreach (Animal a in animals)
            {
                // Math.Round rounds half to even, so 99.5 already counts as 100 while 99.4 does
                // not; anything beyond 100 is dropped, so 104 resets to 0.
                if (Math.Round(a.percent) >= 100.0)
                {
                    // isEnabled stays true, so the creature keeps its enabled sprite and text
                    // after the reset.
                    a.percent = 0;


                    if (a.color == SpellColors.Silver)
                    {
                        World.spells.silverSpell.Count++;
                        MainGame.message.Show(Message.MessageType.SilverPlus, "", "", 500, false) ;
                    }

                    if (a.color == SpellColors.Green)
                    {
                        World.spells.greenSpell.Count++;
                        MainGame.message.Show(Message.MessageType.GreenPlus, "", "", 500, false);
                    }

                    if (a.color == SpellColors.Orange)
                    {
                        World.spells.orangeSpell.Count++;
                        MainGame.message.Show(Message.MessageType.OrangePlus, "", "", 500, false);
                    }

                    if (a.color == SpellColors.Violet)
                    {
                        World.spells.violetSpell.Count++;
                        MainGame.message.Show(Message.MessageType.VioletPlus, "", "", 500, false);
                    }

                    // The sound plays for every color that reaches 100.
                    MainGame.audioManager.PlaySound("upgrade");
                }

                // Each creature is updated after the check, whether or not it was just reset.
                a.Update(gameTime);
            }
        }

        public void Draw(GameTime gameTime)
        {
            foreach (Animal a in animals)
                a.Draw(gameTime);
        }
    }
}
