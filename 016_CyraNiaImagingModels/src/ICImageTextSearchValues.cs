using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace CyraNia.Imaging.Models
{
    /// <summary>
    /// The object used to do a search in a document.
    /// </summary>
    [DataContract(Name = "ICImageTextSearchValues", Namespace = "urn:ic.vendor.example")]
    public class ICImageTextSearchValues
    {
        /// <summary>
        /// Initializers here are skipped on deserialization, so the true defaults of the flags
        /// below become false when a payload omits them.
        /// </summary>
        private string searchValue = string.Empty;
        /// <summary>
        /// New instances default to whole-word, case-sensitive search; a client that sends only
        /// SearchValue through the serializer gets both false instead.
        /// </summary>
        private bool matchAllWord = true;
        private bool matchCase = true;
        /// <summary>
        /// SearchUp defaults to true, so a new request searches in that direction unless it is
        /// turned off.
        /// </summary>
        private bool searchUp = true;
        /// <summary>
        /// Start and next page both default to 0, and no range check ties them to the document's
        /// page count.
        /// </summary>
        private int startPage = 0;
        /// <summary>
        /// NextPage lets one search run over several exchanges: the value returned in one response
        /// can be sent back in the next request.
        /// </summary>
        private int nextPage = 0;
        /// <summary>
        /// When this is false, the page fields above are what limit the search; nothing here stops
        /// them from disagreeing.
        /// </summary>
        private bool searchAllDocument = true;
        /// <summary>
        /// The only output flag in this object; it starts false and is part of the same contract,
        /// so it travels in both directions.
        /// </summary>
        private bool workFinished = false;

        /// <summary>
        /// Gets or sets the value of the text to search in the document.
        /// </summary>
        /// <value>
        /// The string containing the text to search.
        /// </value>
        [DataMember]
        public string SearchValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return searchValue; }
            // The setter accepts null and empty text without a check, so the search code must
            // handle both.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { searchValue = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [match all word].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [match all word]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool MatchAllWord
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return matchAllWord; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { matchAllWord = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [match case].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [match case]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool MatchCase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return matchCase; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { matchCase = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [search up].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [search up]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool SearchUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return searchUp; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { searchUp = value; }
        }

        /// <summary>
        /// Gets or sets the start page.
        /// </summary>
        /// <value>
        /// The number of the start page.
        /// </value>
        [DataMember]
        public int StartPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return startPage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { startPage = value; }
        }

        /// <summary>
        /// Gets or sets the next page.
        /// </summary>
        /// <value>
        /// The number of the next page to search.
        /// </value>
        [DataMember]
        public int NextPage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return nextPage; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { nextPage = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [search all document].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [search all document]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool SearchAllDocument
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return searchAllDocument; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { searchAllDocument = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [work finished].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [work finished]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool WorkFinished
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return workFinished; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { workFinished = value; }
        }
    }
}
