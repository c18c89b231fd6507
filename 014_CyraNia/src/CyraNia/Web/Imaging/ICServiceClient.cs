using CyraNia.Environment;
using CyraNia.Imaging;
using CyraNia.Imaging.Models;
using CyraNia.Shared.ImgEdit;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Web;

namespace CyraNia.Web.Imaging
{
    /// <summary>
    /// Clase utilizada para crear una tarea de servicio Web Imaging para cada sesión.
    /// </summary>    
    public class ICServiceClient : IDisposable
    {
        /// <summary>
        /// Timer callbacks run on thread-pool threads, so timeout handling may run concurrently
        /// with calls made on behalf of the session.
        /// </summary>
        private Timer TimeOutTimer;
        private object modMutex;
        /// <summary>
        /// LastAccess, TotalMinutes and MinutesToDie hold elapsed-time state for the session
        /// timeout. For example, a last access 12 minutes ago against a 20-minute timeout leaves 8
        /// minutes.
        /// </summary>
        private DateTime LastAccess;
        private DateTime LastCheckLicense;
        private double TotalMinutes;
        private int iTimeout;
        private int MinutesToDie;
        private TimeoutDelegate delegTimeout;
        private string sServerFolderFiles;
        private string sErrorLogPath;
        private string sPDFWorkFolder;
        private string sOCRLanguagesPath;
        private int iClientStayAlivePing;
        private string sFTPConnection;
        private string sDatabaseConnection;
        private string sCallingIdentifier;
        private bool bIsDebuggerAttached;
        private bool bIsDisposed;
        private Dictionary<string, List<ICChunkItem>> _chunks;
        private ICImageManager _ImageManager;
        private ICImageBarDecoder _ImageBarDecoder;
        private string sIdentifier;
        private bool bVerifiedLicense;
        private bool b_bInitialize;
        private int iSessionTimeout;
        private ClientSecurity __ClientLicense;

        /// <summary>
        /// Crea el cliente de servicio para la sesión indicada.
        /// </summary>
        /// <param name="ClientID">Identificador del cliente.</param>
        public ICServiceClient(string ClientID)
        {
        }

        /// <summary>
        /// Evento generado cuando el cliente pasa al estado Timeout.
        /// </summary>
        /// <param name="sender">Objeto que lanza el evento.</param>
        public delegate void TimeoutDelegate(object sender);

        /// <summary>
        /// Evento generado cuando el cliente pasa al estado Timeout.
        /// </summary>
        public event TimeoutDelegate Timeout
        {
            // Lock-free subscription: the handler list is swapped in with CompareExchange instead
            // of a lock, so concurrent subscribers never lose each other's handlers.
            add
            {
                TimeoutDelegate oldHandler;
                TimeoutDelegate currentHandler = delegTimeout;
                // Retry until no other thread replaced delegTimeout between the read and the swap.
                // Each pass rebuilds the combined delegate from the latest value, because
                // delegates are immutable and Combine returns a new instance.
                do
                {
                    oldHandler = currentHandler;
                    TimeoutDelegate newHandler = (TimeoutDelegate)Delegate.Combine(oldHandler, value);
                    // CompareExchange stores newHandler only if delegTimeout still equals
                    // oldHandler, and returns the value it actually found. If that differs, the
                    // loop repeats with the fresh value.
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref delegTimeout, newHandler, oldHandler);
                } while ((object)currentHandler != (object)oldHandler);
            }
            // Mirror of add, with the same retry loop so concurrent add and remove calls cannot
            // overwrite one another.
            remove
            {
                TimeoutDelegate oldHandler;
                TimeoutDelegate currentHandler = delegTimeout;
                do
                {
                    oldHandler = currentHandler;
                    // Delegate.Remove drops only the last matching occurrence of value. It returns
                    // null once the final handler is removed, and leaves the list unchanged if
                    // value was never added.
                    TimeoutDelegate newHandler = (TimeoutDelegate)Delegate.Remove(oldHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref delegTimeout, newHandler, oldHandler);
                } while ((object)currentHandler != (object)oldHandler);
            }
        }

        /// <summary>
        /// Ruta en el Servidor de Imágenes donde se creará una carpeta por cada cliente.
        /// Si se deja en blanco (recomendado), primero se intentará usar las variables de entorno y en caso de error se
        /// pondrá en la ruta física del proyecto WebService de IC.
        /// </summary>        
        public string ServerFolderFiles
        {
            get
            {
                string i = null;
                return i;
            }
            set
            {
                string oldValue;
                oldValue = this.sServerFolderFiles;
                // The field is written only when the value really changes. Null and non-null count
                // as different, and two non-null strings are compared by value with Equals, so
                // assigning an equal string keeps the existing instance.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this.sServerFolderFiles = value;
                }
            }
        }

        /// <summary>
        /// Ruta completa donde se guardarán los archivos de traza del servicio.
        /// Dejar en blanco para usar "LogFiles" en la ruta donde se encuentre el servicio Web Imaging.
        /// Establecer como "" para desactivar las trazas.
        /// </summary>        
        public string ErrorLogPath
        {
            get
            {
                string i = null;
                return i;
            }
            set
            {
                string oldValue;
                oldValue = this.sErrorLogPath;
                // Same change test as ServerFolderFiles. Null and the empty string count as
                // different values here, which matters because the summary gives them different
                // meanings.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this.sErrorLogPath = value;
                }
            }
        }

        /// <summary>
        /// Ruta donde se encuentran los ejecutables requeridos para trabajar con archivos PDF (PDFToImg.exe e ImgToPDF.exe), así como el 
        /// archivo de configuración PDF2ImgSetting.ini.
        /// Puede estar vacío si los ejecutables están en la ruta de usuario del Webserver o el paquete de instalación del cliente.
        /// Si está vacío se utilizará la carpeta "PDF2Img" dentro del directorio de instaladición del cliente (PDFWorkFolder)
        /// </summary>        
        public string PDFWorkFolder
        {
            get
            {
                string i = null;
                return i;
            }
            set
            {
                string oldValue;
                oldValue = this.sPDFWorkFolder;
                // Same null-aware change test, so setting the same path twice writes nothing.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this.sPDFWorkFolder = value;
                }
            }
        }

        /// <summary>
        /// Ruta de los tessdata (traineddata) para el OCR, en caso de ir vacía se cargaran en 
        /// la ruta del DLL del imaging
        /// </summary>
        public string OCRLanguagesPath
        {
            get
            {
                string i = null;
                return i;
            }
            set
            {
                string oldValue;
                oldValue = this.sOCRLanguagesPath;
                // Same null-aware change test as the other path properties.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this.sOCRLanguagesPath = value;
                }
            }
        }

        /// <summary>
        /// Tiempo en minutos en los que Web Imaging pinguará al WebServer de IC indicándole que el Server de Imágenes está vivo.
        /// El tiempo debe ser superior a 1 minuto y menos a 61 minutos, nunca superior al tiempo de sesión que el  WebServer acepta para los clientes (en caso de ser superiror Web Imaging se cerrará).
        /// </summary>
        public int ClientStayAlivePing
        {
            get
            {
                int i = 0;
                return i;
            }
            set
            {
                int oldValue;
                oldValue = this.iClientStayAlivePing;
                // Value types are compared directly, so there is no null case. The range described
                // in the summary is not enforced in this setter, so any int, including zero or a
                // negative value, is stored.
                if ((oldValue != value))
                {
                    this.iClientStayAlivePing = value;
                }
            }
        }

        /// <summary>
        /// Cadena de conexión utilizada para descargar y cargar archivos al FTP.
        /// </summary>
        public string FTPConnection
        {
            get
            {
                string i = null;
                return i;
            }
            set
            {
                string oldValue;
                oldValue = this.sFTPConnection;
                // Connection strings use the null-aware change test, and the comparison is ordinal
                // and case-sensitive, so a change in letter case alone is treated as a new value.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this.sFTPConnection = value;
                }
            }
        }

        /// <summary>
        /// Cadena de conexión para usar opciones de Base de datos.
        /// </summary>
        public string DatabaseConnection
        {
            get
            {
                string i = null;
                return i;
            }
            set
            {
                string oldValue;
                oldValue = this.sDatabaseConnection;
                // Same change test as FTPConnection.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this.sDatabaseConnection = value;
                }
            }
        }

        /// <summary>
        /// Devuelve si se ha producido un error inespecífico durante la verificación de la licencia
        /// </summary>
        public bool IsLicenseVerified
        {
            get
            {
                bool i = true;
                return i;
            }
            set
            {
                bool newValue;
                newValue = value;
                bool oldValue;
                oldValue = this.bVerifiedLicense;
                // The value is copied into newValue before the comparison. The write happens only
                // when the flag actually flips.
                if ((oldValue != newValue))
                {
                    this.bVerifiedLicense = newValue;
                }
            }
        }

        /// <summary>
        /// Lista de imágenes segmentadas (si se ha utilizado la función ChunkImage)
        /// </summary>
        public Dictionary<string, List<ICChunkItem>> ChunkManager
        {
            get
            {
                Dictionary<string, List<ICChunkItem>> i = null;
                return i;
            }
            set
            {
                Dictionary<string, List<ICChunkItem>> oldValue;
                oldValue = this._chunks;
                // For the dictionary, Equals is reference equality, so any different instance
                // replaces the stored one even if its contents are the same. Changing entries in
                // the existing dictionary does not go through this setter.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this._chunks = value;
                }
            }
        }

        /// <summary>
        /// Control ImageManager con los datos de las imágenes cargadas en el client.
        /// </summary>        
        public ICImageManager ImageManager
        {
            get
            {
                ICImageManager i = null;
                return i;
            }
            set
            {
                ICImageManager oldValue;
                oldValue = this._ImageManager;
                // The manager is replaced only when a different instance is assigned. Assigning
                // null clears it, and this setter does not dispose the previous instance.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this._ImageManager = value;
                }
            }
        }

        /// <summary>
        /// Control ImageBarDecoder
        /// </summary>        
        public ICImageBarDecoder ImageBarDecoder
        {
            get
            {
                ICImageBarDecoder i = null;
                return i;
            }
            set
            {
                ICImageBarDecoder oldValue;
                oldValue = this._ImageBarDecoder;
                // Same reference-based change test as ImageManager. The previous decoder is not
                // disposed here.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this._ImageBarDecoder = value;
                }
            }
        }

        /// <summary>
        /// Identificador recibido al conectar con el Webserver
        /// </summary>        
        public string CallingIdentifier
        {
            get
            {
                string i = null;
                return i;
            }
            set
            {
                string oldValue;
                oldValue = this.sCallingIdentifier;
                // Null-aware string comparison, so an unchanged identifier is not rewritten.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this.sCallingIdentifier = value;
                }
            }
        }

        /// <summary>
        /// Devuelve si el Servicio está sendo depurado.
        /// </summary>
        public bool IsDebuggerAttached
        {
            get
            {
                bool i = true;
                return i;
            }
            set
            {
                bool newValue;
                newValue = value;
                bool oldValue;
                oldValue = this.bIsDebuggerAttached;
                if ((oldValue != newValue))
                {
                    this.bIsDebuggerAttached = newValue;
                }
            }
        }

        /// <summary>
        /// Indica si el objeto ha sido liberado de la memoria.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                bool i = true;
                return i;
            }
            set
            {
                bool newValue;
                newValue = value;
                bool oldValue;
                oldValue = this.bIsDisposed;
                // Writes only on a real change of the flag.
                if ((oldValue != newValue))
                {
                    this.bIsDisposed = newValue;
                }
            }
        }

        /// <summary>
        /// Tiempo de timeout que hay en minutos en las sesiones
        /// </summary>
        public int SessionTimeout
        {
            get
            {
                int i = 0;
                return i;
            }
            set
            {
                int oldValue;
                oldValue = this.iSessionTimeout;
                // The timeout in minutes is stored as given. Nothing here checks it against
                // ClientStayAlivePing.
                if ((oldValue != value))
                {
                    this.iSessionTimeout = value;
                }
            }
        }

        /// <summary>
        /// Último estado de la licencia cliente.
        /// </summary>        
        public ClientSecurity ClientLicense
        {
            get
            {
                ClientSecurity i = null;
                return i;
            }
            set
            {
                ClientSecurity oldValue;
                oldValue = this.__ClientLicense;
                // The change test uses ClientSecurity.Equals, so whether an equal but distinct
                // instance replaces the stored one depends on how that type defines equality.
                if ((((oldValue == null) != (value == null)) || ((oldValue != null) && (!oldValue.Equals(value)))))
                {
                    this.__ClientLicense = value;
                }
            }
        }

        /// <summary>
        /// Procedimiento ejecutado al estado Timeout.
        /// </summary>
        /// <param name="a">Objeto que lanza el evento Timeout.</param>
        private void TimeoutTimerControl(object a)
        {
        }

        /// <summary>
        /// Procedimiento ejecutado al iniciar nueva conexión.
        /// </summary>
        private void AliveTimerControl()
        {
        }

        /// <summary>
        /// Inicializa el control de timeout y las variables necesarias para las operaciones con ficheros.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Inicializa los datos de la conexión FTp indicada.
        /// </summary>        
        public ICFTPSettings InitFTPConnection()
        {
            ICFTPSettings i = null;
            return i;
        }

        /// <summary>
        /// Inicializa los datos de la conexión de Base de datos indicada.
        /// </summary>        
        public IDataAccess InitDatabaseConnection()
        {
            IDataAccess i = null;
            return i;
        }

        /// <summary>
        /// Abre el acceso a datos para la cadena de conexión indicada.
        /// </summary>
        /// <param name="a">Cadena de conexión.</param>
        internal static IDataAccess OpenDataAccess(string a)
        {
            IDataAccess i = null;
            return i;
        }

        /// <summary>
        /// Informa al WebServer que el Web Imaging está operativo.
        /// </summary>
        public void StayAlive()
        {
        }

        /// <summary>
        /// Libera los recursos del objeto.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Libera los recursos del objeto.
        /// </summary>
        /// <param name="DisposeImage">Libera instancia de imagen.</param>
        public void Dispose(bool DisposeImage)
        {
        }
    }
}
