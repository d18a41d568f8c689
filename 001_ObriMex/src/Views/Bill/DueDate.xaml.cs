using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views.Bill
{
	public partial class DueDate : StackLayout
	{
		/// <summary>
		/// Bindings call SetValue directly and skip this setter, so add no logic to these
		/// accessors.
		/// </summary>
		public DateTime Date { get { return (DateTime)GetValue(DateProperty); } set { SetValue(DateProperty, value); }  }
		public bool HasDebit { get { return (bool)GetValue(HasDebitProperty); } set { SetValue(HasDebitProperty, value); }  }

		public DueDate ()
		{
			// Named XAML children stay null until this call loads the layout.
			InitializeComponent ();
		}
	}
}
