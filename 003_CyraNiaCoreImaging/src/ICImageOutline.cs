namespace CyraNia.Core.Imaging
{
	using System.Collections.Generic;
	
	using CyraNia.Imaging;

	/// <example></example>
	public class ICImageOutline
	{
		private string title;
		/// <summary>
		/// Stored separately from items, so it is not kept in step with the number of child
		/// entries.
		/// </summary>
		private int count;
		/// <summary>
		/// Target page of this outline entry; may be null when the entry has no destination.
		/// </summary>
		private ICOutlinePage pageDestination;
		/// <summary>
		/// Child entries, which form a tree of nested outline entries.
		/// </summary>
		private List<ICImageOutline> items;

		/// <summary>
		/// Initializes a new instance of the <see cref="ICImageOutline"/> class.
		/// Do not create an ICImageOutline outside ICDemoSolution project!
		/// </summary>
		/// <example></example>
		public ICImageOutline()
		{
		}

		/// <summary>
		/// Gets or sets the title.
		/// </summary>
		/// <value>The title.</value>
		/// <example></example>
		public string Title
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the count.
		/// </summary>
		/// <value>The count.</value>
		/// <example></example>
		public int Count
		{
			get
			{
				return default(int);
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the destination page.
		/// </summary>
		/// <value>The page destination.</value>
		/// <example></example>
		public ICOutlinePage DestinationPage
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		/// <summary>
		/// Gets or sets the items.
		/// </summary>
		/// <value>The items.</value>
		/// <example></example>
		public List<ICImageOutline> Items
		{
			get
			{
				return null;
			}
			set
			{
			}
		}
	}
}
