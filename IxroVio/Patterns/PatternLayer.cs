namespace IxroVio.Patterns
{
	/// <summary>
	/// Base of every layer. Coordinates inside a layer are layer-local; the layer sits at fX,fY in
	/// the pattern, and a negative fWidth or fHeight mirrors it to the left or upward.
	/// </summary>
	public abstract class PatternLayer
	{
		internal	int		fId;
		protected	string	fName;
		protected	int		fX;
		protected	int		fY;
		protected	int		fWidth;
		protected	int		fHeight;
		protected	bool	fActive		= true;
		internal	Pattern	fPattern;

		protected PatternLayer(string Name)
		{
			fId		= IdGenerator.GetId();
			fName	= Name;
		}

		public int Id
		{
			get
			{
				return fId;
			}
		}
		public string Name
		{
			get
			{
				return fName;
			}
			set
			{
				fName = value;
			}
		}
		/// <summary>
		/// Only active layers make up the pattern's cells.
		/// </summary>
		public bool Active
		{
			get
			{
				return fActive;
			}
			set
			{
				fActive = value;
				RefreshPattern();
			}
		}
		public int X
		{
			get
			{
				return fX;
			}
			set
			{
				fX = value;
				RefreshPattern();
			}
		}
		public int Y
		{
			get
			{
				return fY;
			}
			set
			{
				fY = value;
				RefreshPattern();
			}
		}
		public int Width
		{
			get
			{
				return fWidth;
			}
			set
			{
				SetSize(value, fHeight);
			}
		}
		public int Height
		{
			get
			{
				return fHeight;
			}
			set
			{
				SetSize(fWidth, value);
			}
		}

		public virtual bool CanMove
		{
			get
			{
				return false;
			}
		}
		public virtual bool CanResize
		{
			get
			{
				return false;
			}
		}

		public void SetPosition(int X, int Y)
		{
			fX = X;
			fY = Y;
			RefreshPattern();
		}
		public virtual void SetSize(int Width, int Height)
		{
			fWidth	= Width;
			fHeight	= Height;
			RefreshPattern();
		}

		protected void RefreshPattern()
		{
			if (fPattern != null)
			{
				fPattern.RefreshColorCount();
			}
		}

		// Palette color
		internal abstract void ClearColor(int Index);
		internal abstract void MergeColors(int Index, int MergedIndex);

		internal abstract PatternLayer Clone(Pattern DestinationPattern);
	}
}
