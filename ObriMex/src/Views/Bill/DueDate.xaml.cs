/*
 * A layout that exposes a due date and a debit flag as bindable properties, so callers can set
 * them through data binding.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObriMex.Views.Bill
{
	public partial class DueDate : StackLayout
	{
		/// <summary>
		/// When nothing is bound, Date holds default(DateTime), not the current date.
		/// </summary>
		public static readonly BindableProperty DateProperty = BindableProperty.Create(nameof(Date), typeof(DateTime), typeof(DueDate), default(DateTime));
		public static readonly BindableProperty HasDebitProperty = BindableProperty.Create(nameof(HasDebit), typeof(bool), typeof(DueDate), false);

		public DateTime Date { get { return (DateTime)GetValue(DateProperty); } set { SetValue(DateProperty, value); }  }
		public bool HasDebit { get { return (bool)GetValue(HasDebitProperty); } set { SetValue(HasDebitProperty, value); }  }

		public DueDate ()
		{
			// Builds the child elements declared in the paired XAML markup.
			InitializeComponent ();
		}
	}
}
