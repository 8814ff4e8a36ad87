// Stand-in for FlatRedBall's particle emitters, read from the game's .emix file (XML: an Emitter
// element for each emitter, with an EmissionSettings element). A particle is a managed sprite of
// the emitter's texture, placed within the emitter's area (±ScaleX, ±ScaleY), with the settings'
// scale, alpha rate and velocity turned by the emitter's RotationZ; it is removed when it has
// faded out (RemovalEvent "Fadeout") or after SecondsLasting ("Timed").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace FlatRedBall.Graphics.Particle
{
    public class EmissionSettings
    {
        public float AlphaRate;
        public float ScaleX;
        public float ScaleY;
        internal float ScaleRange;
        internal float XVelocity;
        internal float YVelocity;
        internal float XVelocityRange;
        internal float YVelocityRange;

        internal EmissionSettings Clone()
        {
            return (EmissionSettings)MemberwiseClone();
        }
    }

    public class Emitter : PositionedObject
    {
        internal string Name;
        internal Texture2D Texture;
        internal int NumberPerEmission;
        internal float SecondFrequency;
        internal bool FadesOut;
        internal float SecondsLasting;
        double lastTimedEmission = double.NegativeInfinity;

        public float ScaleX;
        public float ScaleY;
        public EmissionSettings EmissionSettings = new EmissionSettings();

        public Emitter Clone()
        {
            Emitter clone = (Emitter)MemberwiseClone();
            clone.EmissionSettings = EmissionSettings.Clone();
            return clone;
        }

        /// <summary>Emits now; the new particles are added to the list.</summary>
        public void Emit(SpriteList spriteList)
        {
            Random random = FlatRedBallServices.Random;
            for (int i = 0; i < NumberPerEmission; i++)
            {
                Sprite sprite = SpriteManager.AddSprite(Texture);
                sprite.X = X + (float)(random.NextDouble() * 2 - 1) * ScaleX;
                sprite.Y = Y + (float)(random.NextDouble() * 2 - 1) * ScaleY;
                sprite.Z = Z;
                float scale = (float)random.NextDouble() * EmissionSettings.ScaleRange;
                sprite.ScaleX = EmissionSettings.ScaleX + scale;
                sprite.ScaleY = EmissionSettings.ScaleY + scale;
                float xVelocity = EmissionSettings.XVelocity + (float)random.NextDouble() * EmissionSettings.XVelocityRange;
                float yVelocity = EmissionSettings.YVelocity + (float)random.NextDouble() * EmissionSettings.YVelocityRange;
                sprite.XVelocity = xVelocity * (float)System.Math.Cos(RotationZ) - yVelocity * (float)System.Math.Sin(RotationZ);
                sprite.YVelocity = xVelocity * (float)System.Math.Sin(RotationZ) + yVelocity * (float)System.Math.Cos(RotationZ);
                sprite.AlphaRate = EmissionSettings.AlphaRate;

                EmittedParticle particle = new EmittedParticle();
                particle.Sprite = sprite;
                particle.FadesOut = FadesOut;
                particle.RemovalTime = TimeManager.CurrentTime + SecondsLasting;
                SpriteManager.Particles.Add(particle);
                spriteList.Add(sprite);
            }
        }

        /// <summary>Emits when SecondFrequency has passed since this emitter's last timed emission.</summary>
        public void TimedEmit(SpriteList spriteList)
        {
            if (TimeManager.CurrentTime - lastTimedEmission < SecondFrequency) return;
            lastTimedEmission = TimeManager.CurrentTime;
            Emit(spriteList);
        }
    }

    public class EmitterList : List<Emitter>
    {
        public Emitter FindByName(string name)
        {
            return Find(emitter => emitter.Name == name);
        }

        internal static EmitterList FromFile(string path)
        {
            EmitterList list = new EmitterList();
            foreach (XElement element in XElement.Load(path).Elements("Emitter"))
            {
                Emitter emitter = new Emitter();
                emitter.Name = (string)element.Attribute("Name");
                emitter.Texture = new Texture2D(Path.Combine(Path.GetDirectoryName(path), (string)element.Attribute("Texture")));
                emitter.NumberPerEmission = (int)Number(element, "NumberPerEmission");
                emitter.SecondFrequency = Number(element, "SecondFrequency");
                emitter.FadesOut = (string)element.Attribute("RemovalEvent") == "Fadeout";
                emitter.SecondsLasting = Number(element, "SecondsLasting");
                emitter.ScaleX = Number(element, "ScaleX");
                emitter.ScaleY = Number(element, "ScaleY");

                XElement settings = element.Element("EmissionSettings");
                emitter.EmissionSettings.AlphaRate = Number(settings, "AlphaRate");
                emitter.EmissionSettings.ScaleX = Number(settings, "ScaleX");
                emitter.EmissionSettings.ScaleY = Number(settings, "ScaleY");
                emitter.EmissionSettings.ScaleRange = Number(settings, "ScaleRange");
                emitter.EmissionSettings.XVelocity = Number(settings, "XVelocity");
                emitter.EmissionSettings.YVelocity = Number(settings, "YVelocity");
                emitter.EmissionSettings.XVelocityRange = Number(settings, "XVelocityRange");
                emitter.EmissionSettings.YVelocityRange = Number(settings, "YVelocityRange");
                list.Add(emitter);
            }
            return list;
        }

        // A missing attribute is 0.
        static float Number(XElement element, string name)
        {
            XAttribute attribute = element.Attribute(name);
            return attribute == null ? 0 : float.Parse(attribute.Value, CultureInfo.InvariantCulture);
        }
    }
}
