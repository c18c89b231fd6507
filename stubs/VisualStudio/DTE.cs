// Stand-in for Visual Studio's automation object, the COM server of ProgID "VisualStudio.DTE" (EnvDTE.DTE),
// which CyraNia.Installer's ToolboxManager starts to edit the toolbox. Visual Studio cannot run here and Mono has
// no COM, so the installer resolves that ProgID to this managed class of the same full name. It is a plain host:
// it holds the toolbox window and the toolbox tabs and items it is given (ToolBox.cs). As Visual Studio keeps its
// toolbox between its sessions, a session starts with the toolbox kept in the file CyraNia.VisualStudio.Toolbox
// under the temporary folder, and Quit writes it back there. Members the installer does not call throw
// NotSupportedException.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using EnvDTE;

namespace VisualStudio
{
    [ProgId("VisualStudio.DTE")]
    public class DTE : EnvDTE.DTE
    {
        /// <summary>
        /// The file that keeps the toolbox between sessions.
        /// </summary>
        public static readonly string ToolBoxFile = Path.Combine(Path.GetTempPath(), "CyraNia.VisualStudio.Toolbox");

        private readonly DTEToolBox m_ToolBox;
        private readonly DTEWindows m_Windows;

        public DTE()
        {
            m_ToolBox = DTEToolBox.Load(ToolBoxFile);
            m_Windows = new DTEWindows(new DTEWindow(Constants.vsWindowKindToolbox, m_ToolBox));
        }

        public Windows Windows => m_Windows;

        /// <summary>
        /// Commands show windows or act on documents; this host shows none and holds no documents.
        /// </summary>
        public void ExecuteCommand(string CommandName, string CommandArgs = "")
        {
        }

        /// <summary>
        /// Ends this session; the toolbox is kept as it was left.
        /// </summary>
        public void Quit()
        {
            m_ToolBox.Save(ToolBoxFile);
        }

        public string Name => throw new NotSupportedException();
        public string FileName => throw new NotSupportedException();
        public string Version => throw new NotSupportedException();
        public object CommandBars => throw new NotSupportedException();
        public Events Events => throw new NotSupportedException();
        public AddIns AddIns => throw new NotSupportedException();
        public Window MainWindow => throw new NotSupportedException();
        public Window ActiveWindow => throw new NotSupportedException();
        public vsDisplay DisplayMode { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public Solution Solution => throw new NotSupportedException();
        public Commands Commands => throw new NotSupportedException();
        Properties EnvDTE.DTE.get_Properties(string Category, string Page) => throw new NotSupportedException();
        public SelectedItems SelectedItems => throw new NotSupportedException();
        public string CommandLineArguments => throw new NotSupportedException();
        bool EnvDTE.DTE.get_IsOpenFile(string ViewKind, string FileName) => throw new NotSupportedException();
        EnvDTE.DTE EnvDTE.DTE.DTE => throw new NotSupportedException();
        public int LocaleID => throw new NotSupportedException();
        public WindowConfigurations WindowConfigurations => throw new NotSupportedException();
        public Documents Documents => throw new NotSupportedException();
        public Document ActiveDocument => throw new NotSupportedException();
        public Globals Globals => throw new NotSupportedException();
        public StatusBar StatusBar => throw new NotSupportedException();
        public string FullName => throw new NotSupportedException();
        public bool UserControl { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ObjectExtenders ObjectExtenders => throw new NotSupportedException();
        public Find Find => throw new NotSupportedException();
        public vsIDEMode Mode => throw new NotSupportedException();
        public ItemOperations ItemOperations => throw new NotSupportedException();
        public UndoContext UndoContext => throw new NotSupportedException();
        public Macros Macros => throw new NotSupportedException();
        public object ActiveSolutionProjects => throw new NotSupportedException();
        public EnvDTE.DTE MacrosIDE => throw new NotSupportedException();
        public string RegistryRoot => throw new NotSupportedException();
        public EnvDTE.DTE Application => throw new NotSupportedException();
        public ContextAttributes ContextAttributes => throw new NotSupportedException();
        public SourceControl SourceControl => throw new NotSupportedException();
        public bool SuppressUI { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public Debugger Debugger => throw new NotSupportedException();
        public string Edition => throw new NotSupportedException();
        public object GetObject(string Name) => throw new NotSupportedException();
        public Window OpenFile(string ViewKind, string FileName) => throw new NotSupportedException();
        public wizardResult LaunchWizard(string VSZFile, ref object[] ContextParams) => throw new NotSupportedException();
        public string SatelliteDllPath(string Path, string Name) => throw new NotSupportedException();
    }

    /// <summary>
    /// The windows of the stand-in: the toolbox window alone.
    /// </summary>
    public class DTEWindows : Windows
    {
        private readonly DTEWindow[] m_Windows;

        public DTEWindows(params DTEWindow[] windows)
        {
            m_Windows = windows;
        }

        /// <summary>
        /// Finds a window by its kind GUID or by its 1-based position.
        /// </summary>
        public Window Item(object index)
        {
            if (index is int position && position >= 1 && position <= m_Windows.Length)
            {
                return m_Windows[position - 1];
            }
            foreach (DTEWindow window in m_Windows)
            {
                if (string.Equals(window.ObjectKind, index as string, StringComparison.OrdinalIgnoreCase))
                {
                    return window;
                }
            }
            throw new ArgumentException("No window " + index + ".");
        }

        public IEnumerator GetEnumerator() => m_Windows.GetEnumerator();
        public int Count => m_Windows.Length;

        public EnvDTE.DTE DTE => throw new NotSupportedException();
        public EnvDTE.DTE Parent => throw new NotSupportedException();
        public Window CreateToolWindow(AddIn AddInInst, string ProgID, string Caption, string GuidPosition, ref object DocObj) => throw new NotSupportedException();
        public Window CreateLinkedWindowFrame(Window Window1, Window Window2, vsLinkedWindowType Link) => throw new NotSupportedException();
    }

    /// <summary>
    /// A tool window of the stand-in; its Object is what the window shows (the toolbox).
    /// </summary>
    public class DTEWindow : Window
    {
        private readonly string m_Kind;
        private readonly object m_Object;

        public DTEWindow(string kind, object shown)
        {
            m_Kind = kind;
            m_Object = shown;
        }

        public string ObjectKind => m_Kind;
        public object Object => m_Object;

        public Windows Collection => throw new NotSupportedException();
        public bool Visible { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int Left { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int Top { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int Width { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public int Height { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public vsWindowState WindowState { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public vsWindowType Type => throw new NotSupportedException();
        public LinkedWindows LinkedWindows => throw new NotSupportedException();
        public Window LinkedWindowFrame => throw new NotSupportedException();
        public IntPtr HWnd => throw new NotSupportedException();
        public string Kind => throw new NotSupportedException();
        object Window.get_DocumentData(string bstrWhichData) => throw new NotSupportedException();
        public ProjectItem ProjectItem => throw new NotSupportedException();
        public Project Project => throw new NotSupportedException();
        public EnvDTE.DTE DTE => throw new NotSupportedException();
        public Document Document => throw new NotSupportedException();
        public object Selection => throw new NotSupportedException();
        public bool Linkable { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public string Caption { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public bool IsFloating { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public bool AutoHides { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public ContextAttributes ContextAttributes => throw new NotSupportedException();
        public void SetFocus() => throw new NotSupportedException();
        public void SetKind(vsWindowType eKind) => throw new NotSupportedException();
        public void Detach() => throw new NotSupportedException();
        public void Attach(IntPtr lWindowHandle) => throw new NotSupportedException();
        public void Activate() => throw new NotSupportedException();
        public void Close(vsSaveChanges SaveChanges = vsSaveChanges.vsSaveChangesNo) => throw new NotSupportedException();
        public void SetSelectionContainer(ref object[] Objects) => throw new NotSupportedException();
        public void SetTabPicture(object Picture) => throw new NotSupportedException();
    }
}
