using System.Runtime.Serialization;

namespace CyraNia.Imaging.Contracts
{
	/// <summary>
	/// Class: ICImageTextSearchValues
	/// </summary>
	[DataContract(Name = "ICImageTextSearchValues", Namespace = "urn:ic.cyrania.net")]
	public class ICImageTextSearchValues
	{
		/// <summary>
		/// m_sTextToFind field
		/// </summary>
		private string m_sTextToFind;

		/// <summary>
		/// m_bbAllwords field
		/// </summary>
		private bool m_bbAllwords;

		/// <summary>
		/// m_bMatchCase field
		/// </summary>
		private bool m_bMatchCase;

		/// <summary>
		/// m_bSearchUp field
		/// </summary>
		private bool m_bSearchUp;

		/// <summary>
		/// m_nStartPage field
		/// </summary>
		private int m_nStartPage;

		/// <summary>
		/// m_nNextPage field
		/// </summary>
		private int m_nNextPage;

		/// <summary>
		/// m_bSearchAllDocument field
		/// </summary>
		private bool m_bSearchAllDocument;

		/// <summary>
		/// m_bWorkFinished field
		/// </summary>
		private bool m_bWorkFinished;

		/// <summary>
		/// Stuff for search
		/// </summary>
		[DataMember]
		public string SearchValue
		{
			// Null and empty search text are passed through unchanged. Whether they are rejected
			// is left to the receiver.
			get { return m_sTextToFind; }
			set { m_sTextToFind = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [match all word].
		/// </summary>
		/// <value><c>true</c> if [match all word]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool MatchAllWord
		{
			get { return m_bbAllwords; }
			set { m_bbAllwords = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [match case].
		/// </summary>
		/// <value><c>true</c> if [match case]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool MatchCase
		{
			get { return m_bMatchCase; }
			set { m_bMatchCase = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [search up].
		/// </summary>
		/// <value><c>true</c> if [search up]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool SearchUp
		{
			get { return m_bSearchUp; }
			set { m_bSearchUp = value; }
		}

		/// <summary>
		/// Gets or sets the start page.
		/// </summary>
		/// <value>The start page.</value>
		[DataMember]
		public int StartPage
		{
			// No check ties StartPage or NextPage to a page count. It is not shown whether the
			// values are zero- or one-based.
			get { return m_nStartPage; }
			set { m_nStartPage = value; }
		}

		/// <summary>
		/// Gets or sets the next page.
		/// </summary>
		/// <value>The next page.</value>
		[DataMember]
		public int NextPage
		{
			get { return m_nNextPage; }
			set { m_nNextPage = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [search all document].
		/// </summary>
		/// <value><c>true</c> if [search all document]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool SearchAllDocument
		{
			get { return m_bSearchAllDocument; }
			set { m_bSearchAllDocument = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [work finished].
		/// </summary>
		/// <value><c>true</c> if [work finished]; otherwise, <c>false</c>.</value>
		[DataMember]
		public bool WorkFinished
		{
			// WorkFinished is the only completion signal in this contract, and it defaults to
			// false, including after deserialization.
			get { return m_bWorkFinished; }
			set { m_bWorkFinished = value; }
		}
	}
}
