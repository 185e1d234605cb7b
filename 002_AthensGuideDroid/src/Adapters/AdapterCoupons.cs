/*
 * Binds coupons to list rows and keeps a selection for an edit mode. The selection is a list of
 * coupon barcodes rather than row positions. Checkbox_Click and CheckAll build it, SelectedCoupons
 * reads it back, and switching IsEditMode discards it. In edit mode GetView shows each row's
 * checkbox container, and otherwise it shows the coupon body; the switch is animated when
 * AnimatedTransition is set. Every row is then filled with the title, the description and the
 * related company's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AthensGuide.Helpers;
using AthensGuide.Business.Models;
using Java.Lang;
using Exception = System.Exception;
using String = System.String;
using Activity = Android.App.Activity;

namespace AthensGuide.Droid.Adapters
{
	public class AdapterCoupons : BaseAdapter<Coupon>
	{
		private List<Coupon> _coupons;
		private List<Company> _companies;
		private Activity _context;
		private string _languageCode;
		private bool _editMode;
		private bool[] _checkedCoupons;
		/// <summary>
		/// Holds barcodes, so coupons that share a barcode are selected and deselected together.
		/// </summary>
		private List<String> _selectedCouponsIds = new List<string> ();

		public List<String> SelectedCoupons { get { return _selectedCouponsIds; } }

		public List<Coupon> Coupons { get { return _coupons; } }

		public bool IsEditMode 
		{
			get { return _editMode; }
			set 
			{
				_editMode = value;

				// Entering or leaving edit mode starts from an empty selection, and the refresh
				// redraws every row in its new mode.
				_selectedCouponsIds = new List<string>();
				NotifyDataSetChanged();
			}
		}

		public bool AnimatedTransition { get; set; }

		#region Constructor

		public AdapterCoupons (Activity context, List<Coupon> coupons, List<Company> companies)
		{
			this._context = context;
			_languageCode = context.GetString (Resource.String.CurrentLanguageCode);
			this._coupons = coupons;
			this._checkedCoupons = new bool [coupons.Count];
			this._companies = companies;
		}

		#endregion

		#region Public Methods

		public void SetCompanies(List<Company> companies)
		{
			_companies = companies;
		}

		/// <summary>
		/// Replaces the list without clearing the barcode selection or notifying the list. Barcodes
		/// selected earlier stay selected if the new list contains them.
		/// </summary>
		public void SetCoupons(List<Coupon> coupons)
		{
			_coupons = coupons;
			_checkedCoupons = new bool[coupons.Count];
		}

		public void Checkbox_Click(int position)
		{
			var coupon = _coupons [position];

			// Toggles the coupon: an unselected barcode is added, and a selected one is removed.
			if (!isCouponSelected (coupon))
			{
				_selectedCouponsIds.Add(coupon.Barcode);
			} 
			else
			{
				_selectedCouponsIds.Remove (coupon.Barcode); 
			}

			NotifyDataSetChanged ();
		}

		public void CheckAll()
		{
			// Only the counts are compared. With 3 coupons and 3 barcodes selected, the selection
			// is cleared; with 2 selected, all 3 barcodes become selected.
			if (_selectedCouponsIds.Count == _coupons.Count)
				_selectedCouponsIds.Clear ();
			else
				_selectedCouponsIds = _coupons.Select(c => c.Barcode).ToList ();

			NotifyDataSetChanged ();
		}

		#endregion

		#region Overrides

		public override long GetItemId (int position)
		{
			// The row position doubles as the ID, so an ID can point to a different coupon after
			// the list changes.
			return position;
		}

		public override int Count
		{
			get { return _coupons.Count; }
		}

		public override Coupon this [int position]
		{
			get { return _coupons[position]; }
		}

		public override View GetView (int position, View convertView, ViewGroup parent)
		{
			var coupon = _coupons [position];
			ViewHolder viewHolder;

			if (convertView == null)
			{
				viewHolder = new ViewHolder ();

				convertView = _context.LayoutInflater.Inflate (Resource.Layout.item_coupon, null);

				viewHolder.Title = convertView.FindViewById<TextView> (Resource.Id.tvCouponTitle);
				viewHolder.Description = convertView.FindViewById<TextView> (Resource.Id.tvCouponDescription);
				viewHolder.Company = convertView.FindViewById<TextView> (Resource.Id.tvCouponCompany);
				viewHolder.UseCouponButton = convertView.FindViewById<TextView> (Resource.Id.btnUseCoupon);
				viewHolder.Checkbox = convertView.FindViewById<ImageView> (Resource.Id.ivCheckboxSelected);
				viewHolder.Container = convertView.FindViewById<LinearLayout> (Resource.Id.editContainer);

				convertView.Tag = viewHolder;
			}
			else
				viewHolder = (ViewHolder)convertView.Tag;

			// Any failure while binding is logged, and the row is still returned, possibly only
			// partly filled.
			try
			{
				if (_editMode)
				{
					ToggleEditUi (convertView.FindViewById (Resource.Id.ivCheckboxCntnr),
						convertView.FindViewById (Resource.Id.containerCoupons),
						viewHolder.Container,
						true,
						AnimatedTransition);
				}
				else
				{
					ToggleEditUi (convertView.FindViewById (Resource.Id.ivCheckboxCntnr),
						convertView.FindViewById (Resource.Id.containerCoupons),
						viewHolder.Container,
						false,
						AnimatedTransition);

					// A redemption date that parses marks the coupon as used, which gets a gray
					// button. Otherwise the button gets the ornament style with white text.
					var redemptionDate = HelperFunctions.DateTimeFromString (coupon.RedemptionDate);

					if (redemptionDate.HasValue)
					{
						viewHolder.UseCouponButton.SetBackgroundResource (Resource.Drawable.btn_gray);
						viewHolder.UseCouponButton.SetTextColor (Color.ParseColor ("#707070"));
					}
					else
					{
						viewHolder.UseCouponButton.SetBackgroundResource (Resource.Drawable.btn_ornament);
						viewHolder.UseCouponButton.SetTextColor (Color.ParseColor ("#FFFFFF"));
					}
				}

				viewHolder.Checkbox.SetBackgroundResource (isCouponSelected (coupon) ? Resource.Drawable.bubble_checked : Resource.Drawable.bubble_unchecked);

				// Spaces in the button label become line breaks. A recycled view has no spaces
				// left, so repeating this on every bind changes nothing.
				viewHolder.UseCouponButton.Text = viewHolder.UseCouponButton.Text.Replace (' ', '\n');
				viewHolder.Title.Text = coupon.Title;
				viewHolder.Description.Text = coupon.Description;

				// The company is looked up by RelatedCompanyId, and when none matches the company
				// label is left empty.
				Company company = _companies.Find (c => c.CompanyId == coupon.RelatedCompanyId);
				viewHolder.Company.Text = company != null ? company.Title : String.Empty;
			}
			catch (Exception ex)
			{
				Android.Util.Log.Error ("AdapterCouponsList", ex.Message);
			}

			return convertView;
		}

		private bool isCouponSelected (Coupon coupon)
		{
			return _selectedCouponsIds.Exists (c =>	c == coupon.Barcode);
		}

		#endregion

		#region Animations

		/// <summary>
		/// Both branches set the same visibilities. The difference is whether the container carries
		/// a LayoutTransition, which animates the visibility changes, or has it removed so they
		/// apply at once.
		/// </summary>
		private void ToggleEditUi (View checkbox, View coupon, LinearLayout container, bool enabled, bool animate)
		{
			if (!animate)
			{
				if (container.LayoutTransition != null)
					container.LayoutTransition = null;

				checkbox.Visibility = enabled ? ViewStates.Visible : ViewStates.Gone;
				coupon.Visibility = enabled ? ViewStates.Gone : ViewStates.Visible;
			}
			else
			{
				if (container.LayoutTransition == null)
					container.LayoutTransition = new LayoutTransition ();

				checkbox.Visibility = enabled ? ViewStates.Visible : ViewStates.Gone;
				coupon.Visibility = enabled ? ViewStates.Gone : ViewStates.Visible;
			}
		}

		#endregion

		/// <summary>
		/// Derives from Java.Lang.Object so it can be stored in View.Tag. It caches the row's child
		/// views, so recycled rows skip repeated FindViewById calls.
		/// </summary>
		private class ViewHolder : Java.Lang.Object
		{
			public TextView Title;
			public ImageView Checkbox;
			public TextView Description;
			public TextView Company;
			public TextView UseCouponButton;
			public LinearLayout Container;
		}
	}
}
