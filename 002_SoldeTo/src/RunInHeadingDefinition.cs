using Newtonsoft.Json;
using System.ComponentModel;

namespace SoldeTo
{
	public abstract partial class RunInHeadingDefinition : INotifyPropertyChanged
	{
		private bool isChanged = false;
		private string font;
		private int size;
		private bool bold;
		private bool italic;
		private bool underline;
		private bool allCaps;
		private bool smallCaps;
		private string endsWith;
		private bool useDefault = false;
		private RunInHeadingDefinition baseStyle = null;
		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		public string StyleName { get; set; }
		/// <summary>
		/// Setting true recomputes the flag against the base style, and setting false always clears
		/// it; either way only IsChanged is announced.
		/// </summary>
		public bool IsChanged
		{
			get { return this.isChanged; }
			set
			{
				if (value)
				{
					// Font, Size and the five style flags are compared; EndsWith and UseDefault
					// never count toward a difference.
					if (this.BaseStyle != null)
					{
						this.isChanged = this.AllCaps == BaseStyle.AllCaps &&
							this.Bold == BaseStyle.Bold &&
							this.Font == BaseStyle.Font &&
							this.Italic == BaseStyle.Italic &&
							this.Size == BaseStyle.Size &&
							this.SmallCaps == BaseStyle.SmallCaps &&
							this.Underline == BaseStyle.Underline &&
							this.SmallCaps == BaseStyle.SmallCaps ? false : true;
					}
					else
					{
						// With no base style, any edit counts as a change.
						this.isChanged = true;
					}
				}
				else
				{
					this.isChanged = false;
				}
				OnPropertyChanged(nameof(this.IsChanged));
			}
		}
		/// <summary>
		/// Every setter here raises PropertyChanged only for IsChanged, never under its own name,
		/// so bindings to the value itself are not refreshed.
		/// </summary>
		public string Font
		{
			get => this.font;
			set
			{
				this.font = value;
				this.IsChanged = true;
			}
		}

		public int Size
		{
			get => this.size;
			set
			{
				this.size = value;
				this.IsChanged = true;
			}
		}

		public bool Bold
		{
			get => this.bold;
			set
			{
				this.bold = value;
				this.IsChanged = true;
			}
		}

		public bool Italic
		{
			get => this.italic;
			set
			{
				this.italic = value;
				this.IsChanged = true;
			}
		}

		public bool Underline
		{
			get => this.underline;
			set
			{
				this.underline = value;
				this.IsChanged = true;
			}
		}

		public bool AllCaps
		{
			get => this.allCaps;
			set
			{
				this.allCaps = value;
				this.IsChanged = true;
			}
		}

		public bool SmallCaps
		{
			get => this.smallCaps;
			set
			{
				this.smallCaps = value;
				this.IsChanged = true;
			}
		}

		public string EndsWith
		{
			get => this.endsWith;
			set
			{
				this.endsWith = value;
				this.IsChanged = true;
			}
		}

		public bool UseDefault
		{
			get => this.useDefault;
			set
			{
				this.useDefault = value;
				this.IsChanged = true;
			}
		}

		public int OutlineLevel { get; set; }

		[JsonIgnore]
		protected RunInHeadingDefinition BaseStyle { get => this.baseStyle; set => this.baseStyle = value; }
	}
}
