// Stand-in for SilverSprite's XNA content, textures, sounds and input: textures take their size
// from the PNG's header, sounds are read from WAV files, and the speakers are not rebuilt, so each
// sound prints a line as it plays or stops. The mouse and keys are what the host sets.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Audio;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        public ContentManager(IServiceProvider serviceProvider)
        {
            RootDirectory = "";
        }

        public string RootDirectory { get; set; }

        /// <summary>Reads the sound "assetName.wav" under the root directory; a missing file throws.</summary>
        public T Load<T>(string assetName)
        {
            string path = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName.Replace('\\', '/')) + ".wav";
            File.ReadAllBytes(path);
            return (T)(object)new SoundEffect(Path.GetFileNameWithoutExtension(path));
        }
    }
}

namespace Microsoft.Xna.Framework.Graphics
{
    public class Texture2D
    {
        /// <summary>Reads the width and height from the PNG file's header.</summary>
        internal Texture2D(string path)
        {
            byte[] header = new byte[24];
            using (FileStream file = File.OpenRead(path))
            {
                file.ReadExactly(header, 0, header.Length);
            }
            Name = Path.GetFileName(path);
            Width = header[16] << 24 | header[17] << 16 | header[18] << 8 | header[19];
            Height = header[20] << 24 | header[21] << 16 | header[22] << 8 | header[23];
        }

        /// <summary>The file name, which the host prints for what is shown.</summary>
        public string Name { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}

namespace Microsoft.Xna.Framework.Audio
{
    public class SoundEffect
    {
        internal SoundEffect(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool Play(float volume)
        {
            Console.WriteLine("sound: " + Name + " played");
            return true;
        }

        public SoundEffectInstance CreateInstance()
        {
            return new SoundEffectInstance(this);
        }
    }

    public class SoundEffectInstance
    {
        readonly SoundEffect sound;

        internal SoundEffectInstance(SoundEffect sound)
        {
            this.sound = sound;
        }

        public void Play()
        {
            Console.WriteLine("sound: " + sound.Name + " played");
        }

        public void Stop()
        {
            Console.WriteLine("sound: " + sound.Name + " stopped");
        }
    }
}

namespace Microsoft.Xna.Framework.Input
{
    public enum Keys
    {
        Escape = 27
    }

    public enum ButtonState
    {
        Released,
        Pressed
    }

    public struct MouseState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public ButtonState LeftButton { get; internal set; }
    }

    public struct KeyboardState
    {
        HashSet<Keys> pressed;

        public bool IsKeyDown(Keys key)
        {
            return pressed != null && pressed.Contains(key);
        }

        internal KeyboardState With(Keys key, bool down)
        {
            HashSet<Keys> keys = pressed == null ? new HashSet<Keys>() : new HashSet<Keys>(pressed);
            if (down) keys.Add(key);
            else keys.Remove(key);
            return new KeyboardState { pressed = keys };
        }
    }

    /// <summary>The control's mouse, in its pixels, as the host last set it.</summary>
    public static class Mouse
    {
        internal static MouseState State;

        public static MouseState GetState()
        {
            return State;
        }
    }

    public static class Keyboard
    {
        internal static KeyboardState State;

        public static KeyboardState GetState()
        {
            return State;
        }
    }
}
