/*
 * Several small classes share this file. ViewHost wraps an ayx.Document2 and keeps two stores: a
 * current BlockInfo selection and a Hashtable of BlockInfo clones keyed by int. Attach first
 * clears matching entries from the old selection, then replaces the selection and records a clone
 * of the block. Reset walks that selection and hands each qualifying entry back to the document.
 * GridLayout, Sprite, LabelGroup and GridCell answer their queries with fixed values, and
 * StateFlags switches visibility and enabling off when it is built.
 */
using System;
using System.Collections;

using Pages;
using awz;
using awi;

namespace Views
{
	class ViewHost : BaseRecord
	{
		internal ViewHost(ayx.Document2 image)
		{
			attachments = new Hashtable ();
			this.document = image;
		}

		/// <summary>
		/// Does nothing unless both nodes are non-null. It reads selection, so selection must
		/// already have been set by Attach.
		/// </summary>
		public void ReplaceNode(Symbol2 oldNode, Symbol2 newNode)
		{
			if (oldNode != null && newNode != null)
				selection.ablb(oldNode, newNode);
		}

		public ayx.Document2 GetContext()
		{
			return document;
		}

		public BlockInfo Reference 
		{
			get 
			{
				return selection;
			}
		}	

		/// <summary>
		/// The two removals run against the previous selection, which is null on the first call and
		/// is then guarded inside RemoveMatching. Hashtable.Add throws ArgumentException if key is
		/// already present, so each key can be attached only once.
		/// </summary>
		internal void Attach(int key, BlockInfo block)
		{
			RemoveMatching(null, block);

			RemoveMatching(this, null);		

			selection = new BlockInfo(1);

			// The clone is taken before the block joins the new selection, and the clone is what
			// gets stored under key.
			BlockInfo sel = (BlockInfo)block.clone();

			selection.add(block);

			attachments.Add(key, sel);		
		}

		/// <summary>
		/// Runs only when a selection exists and at least one argument is null. An entry is removed
		/// when both arguments are null, so every entry matches. It is also removed when the entry
		/// cast to BaseRecord equals owner, or when it equals block. For example,
		/// RemoveMatching(this, null) drops entries that are this host.
		/// </summary>
		private void RemoveMatching(BaseRecord owner, BlockInfo block)
		{
			/// check if same selection object already exists in
			/// collection
			if (selection != null && (owner == null || block == null))
			{			
				for (int index = 0; index < selection.Count; index++)
				{
					BlockInfo select;			

					select = (BlockInfo)selection.ablb(index);

					BaseRecord base1 = (BaseRecord) select;

					if ((owner == null && block == null) ||
						(base1 == owner) || (select == block))
					{
						selection.ald(index);
					}
				}
			}
		}

		/// <summary>
		/// Needs a prior Attach, because selection starts out null. An entry is processed only when
		/// selection.ale reports true for its index. The record that ale returns is then replaced
		/// by the record from document.awii, and that record is passed to awij.
		/// </summary>
		internal void Reset()
		{
			for (int i = 0; i < selection.Count; i++)
			{
				BlockInfo select;
				BaseRecord record;

				if (selection.ale(out record, i))
				{
					select = (BlockInfo) selection.ablb(i);

					document.awii(out record, select);

					document.awij(record);
				}
			}
		}
		private System.Collections.Hashtable attachments;
		private BlockInfo selection;
		private ayx.Document2 document;
	}
}

namespace Grids
{
	class GridLayout : aom.Container
	{
		#region private member functions
		internal void Initialize()
		{
		}
		private void Arrange()
		{
		}
		#endregion

		#region Container Members

		internal int Rows 
		{
			get { return 0;}
		}

		/// <summary>
		/// Reports the constant 22 in place of the base container's type.
		/// </summary>
		public override int Type 
		{
			get
			{
				return 22;
			}
		}

		internal ArrayList GetRowList()
		{
			return null;
		}

		internal bool IsValid()
		{
			return true;
		}

		internal ArrayList GetColumnList()
		{
			return null;
		}

		internal int Columns
		{
			get
			{
				return 0;
			}
		}

		internal float GetMinWidth()
		{
			return 0;
		}

		internal float GetMinHeight()
		{
			return 0;
		}

		public bool CanGrow()
		{
			return true;
		}

		public bool CanShrink()
		{
			return true;
		}

		public float GetSpacing()
		{
			return 0;
		}
		#endregion

		#region private data members
		int rowCount;
		System.Collections.ArrayList columns;		
		System.Collections.ArrayList strips;		
		protected aou.LayoutManager layout;
		protected float[] offsets;
		#endregion
	}
}

namespace Sprites
{
	class Sprite : avw.Behavior
	{
		#region Initialisation and Termination
		/// <summary>
		/// Forwards to CreateAt with no anchor, so it returns whatever CreateAt returns, which is
		/// null here.
		/// </summary>
		public static Sprite Create(ayx.Document2 document, float x, float y)
		{
			return CreateAt(document, x, y, null);
		}

		internal static Sprite CreateAt(ayx.Document2 document, float x, float y, Symbol2 anchor)
		{
			return null;
		}
		#endregion

		#region Public Properties
		public float Width
		{	
			get
			{
				return 0;
			}

			set
			{
			}
		}

		public float Height
		{	
			get
			{
				return 0;
			}

			set
			{
			}
		}
		#endregion
		
		#region Member Functions
		public aom.Container GetParent()
		{
			return null;
		}

		public void SetParent(aom.Container container)
		{
		}
		
		public auz.Geometry6 GetGeometry()
		{
			return null;
		}

		public void SetGeometry(auz.Geometry6 shape)
		{
		}

		public void SetTransform(float m11, float m12, float m21, float m22, float dx, float dy)
		{
		
		}

		internal avp.BlockReader Matrix
		{
			get
			{
				return null;
			}
		}
		
		public BlockInfo GetReference()
		{
			return null;
		}

		public void Update()
		{
		}

		public void Draw()
		{
		}

		internal virtual axk.ColumnOption Resources
		{
			get
			{
				return null;
			}
		}
		
		internal virtual ayo.Chunk GetFrame(int index)
		{
			return null;
		}
		public override avw.Behavior CreateCopy()
		{
			return null;
		}

		public int Type
		{
			get 
			{
				return 0;
			}
		}

		internal override avj.StyleSet GetStyle()
		{
			return null;
		}
	
		public virtual States.StateFlags Group 
		{	
			get
			{
				return null;
			}

			set
			{
			}
		}

		#endregion
	
		#region private data memebers
		protected int kind;
		protected BlockInfo reference;
		protected avj.StyleSet style;
		protected aom.Container parent;
		protected avp.BlockReader transform;
		protected States.StateFlags group;
		protected auz.Geometry6 geometry;
		#endregion
	}
}

namespace Labels
{
	class LabelGroup
	{
		#region Initialisation and Temination
		public LabelGroup(string text) {}
		public LabelGroup() {}
		#endregion

		#region Public functions
		public void Add(axi.Item item)
		{
		}
        
		public void SetWeight(float value)
		{
		}

		public void SetLabel(string text)
		{
		}
        #endregion

		#region Internal functions
		/// <summary>
		/// Returns null rather than the items field, so callers must handle a null list.
		/// </summary>
		internal System.Collections.ArrayList GetItems()
		{
			return null;
		}
		#endregion

		#region private functions
		private void HandleItem(object item)
		{
		}
		#endregion

		#region private data members
		private System.Collections.ArrayList  items;
		private string label;
		private float weight;
		#endregion
	}
}

namespace Cells
{
class GridCell
{
	#region member functions
	public int GetIndex()
	{
		return 0;
	}

	/// <summary>
	/// Reads the protected type field, which no constructor here assigns, so it stays 0 unless a
	/// derived class sets it.
	/// </summary>
	public int Type
	{
		get 
		{
			return (this.type);
		}
	}

	public BaseRecord GetNode()
	{
		return null;
	}
	#endregion

	#region constructor and destructors
	public GridCell() {}

	public GridCell(int index) {}

	public GridCell(int index, int kind) {}
	#endregion


	protected int index;
	protected int type;	
}
}

namespace States 
{
	class StateFlags : BaseRecord
	{
		#region Initialisation and Termination
		/// <summary>
		/// Both flags are cleared at construction, visibility first and then enabling.
		/// </summary>
		public StateFlags()
		{
			SetVisible(false);
			SetEnabled(false);
		}
		#endregion

		#region Public Properties
		public void SetVisible(bool visible)
		{
		}

		public void SetEnabled(bool enabled)
		{
		}
		#endregion
	}
}
