// Stand-in for Silverlight's System.Windows: the application object with its events, the
// elements that App.xaml and Page.xaml declare, a XAML loader behind Application.LoadComponent,
// the deployment's dispatcher and the page's script bridge. Written from what the game calls;
// nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject)
        {
            ExceptionObject = exceptionObject;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        // Filled from x:Name by the XAML loader, on the element the file was loaded into.
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public object FindName(string name)
        {
            object element;
            Names.TryGetValue(name, out element);
            return element;
        }
    }

    public class Application
    {
        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        internal void RaiseStartup()
        {
            if (Startup != null) Startup(this, new StartupEventArgs());
        }

        internal void RaiseExit()
        {
            if (Exit != null) Exit(this, EventArgs.Empty);
        }

        /// <summary>True when a handler marked the exception Handled.</summary>
        internal bool RaiseUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(exception);
            if (UnhandledException != null) UnhandledException(this, args);
            return args.Handled;
        }

        /// <summary>
        /// Loads "/Assembly;component/File.xaml", embedded in that assembly, into the component:
        /// elements of the default namespace are this stand-in's, those of a clr-namespace are
        /// the component's own types, and x:Name names them.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Assembly assembly = Assembly.Load(parts[0]);
            using (var stream = assembly.GetManifestResourceStream(parts[1]))
            {
                AddChildren(component, XElement.Load(stream), component as FrameworkElement, assembly);
            }
        }

        static void AddChildren(object parent, XElement element, FrameworkElement scope, Assembly assembly)
        {
            foreach (XElement childElement in element.Elements())
            {
                // A property element such as Application.Resources sets nothing the game reads.
                if (childElement.Name.LocalName.Contains(".")) continue;

                string ns = childElement.Name.NamespaceName;
                Type type = ns.StartsWith("clr-namespace:")
                    ? assembly.GetType(ns.Substring("clr-namespace:".Length) + "." + childElement.Name.LocalName, true)
                    : typeof(Grid).Assembly.GetType("System.Windows.Controls." + childElement.Name.LocalName, true);
                UIElement child = (UIElement)Activator.CreateInstance(type);

                XAttribute name = childElement.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml"));
                if (name != null) scope.Names[name.Value] = child;

                if (parent is Grid) ((Grid)parent).Children.Add(child);
                else ((UserControl)parent).Content = child;

                AddChildren(child, childElement, scope, assembly);
            }
        }
    }

    public class Deployment
    {
        static readonly Deployment current = new Deployment();

        public static Deployment Current
        {
            get { return current; }
        }

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        readonly Queue<Action> queued = new Queue<Action>();

        /// <summary>Queues the action for a later pass, after the current frame.</summary>
        public void BeginInvoke(Action action)
        {
            queued.Enqueue(action);
        }

        internal void RunQueued()
        {
            while (queued.Count > 0) queued.Dequeue()();
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        public UIElement Content { get; set; }
    }

    public class Grid : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>The page's script engine is not rebuilt: the script goes to standard error.</summary>
        public object Eval(string code)
        {
            Console.Error.WriteLine("script: " + code);
            return null;
        }
    }
}

// Placeholders: the game's files only import these namespaces.
namespace System.Windows.Ink
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}

namespace System.Windows.Media
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>Placeholder: the namespace is imported, none of its types is used.</summary>
    public class Placeholder
    {
    }
}
