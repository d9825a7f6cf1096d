/*
 * Header block of a client form made of eight ClientFieldControl rows: name, phone, birth date,
 * email, gender, car, children and expert. Every constructor runs Init. Init inflates the header
 * layout into this ConstraintLayout and looks up each row by id into a read-only property. Callers
 * then fill each row through its TitleTextView and ValueTextView.
 */
using System;

using Android.Content;
using Android.Util;

using AndroidX.ConstraintLayout.Widget;

namespace Assistant.Droid.Views.Controls
{
    [Android.Runtime.Register("ClientFormHeaderControl")]
    public class ClientFormHeaderControl : ConstraintLayout
    {
        protected ClientFormHeaderControl(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Init();
        }

        public ClientFormHeaderControl(Context context) : base(context)
        {
            Init();
        }

        public ClientFormHeaderControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(attrs);
        }

        public ClientFormHeaderControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(attrs);
        }

        public ClientFormHeaderControl(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Init(attrs);
        }


        public ClientFieldControl NameField { get; private set; }
        public ClientFieldControl PhoneField { get; private set; }
        public ClientFieldControl BirthDateField { get; private set; }
        public ClientFieldControl EmailField { get; private set; }
        public ClientFieldControl GenderField { get; private set; }
        public ClientFieldControl HasCarField { get; private set; }
        public ClientFieldControl HasChildrenField { get; private set; }
        public ClientFieldControl ExpertField { get; private set; }


        private void Init(IAttributeSet attrs = null)
        {
            // Inflation must precede the lookups. An id missing from this layout leaves its
            // property null.
            Inflate(Context, Resource.Layout.client_form_header_control, this);

            NameField = FindViewById<ClientFieldControl>(Resource.Id.nameField);
            PhoneField = FindViewById<ClientFieldControl>(Resource.Id.phoneField);
            // Here the property name and the layout id differ (BirthDateField uses
            // dateOfBirthField), and the same holds for HasChildrenField, which uses
            // hasChildField, so check the id and not the name when editing the layout.
            BirthDateField = FindViewById<ClientFieldControl>(Resource.Id.dateOfBirthField);
            EmailField = FindViewById<ClientFieldControl>(Resource.Id.emailField);
            GenderField = FindViewById<ClientFieldControl>(Resource.Id.genderField);
            HasCarField = FindViewById<ClientFieldControl>(Resource.Id.hasCarField);
            HasChildrenField = FindViewById<ClientFieldControl>(Resource.Id.hasChildField);
            ExpertField = FindViewById<ClientFieldControl>(Resource.Id.expertField);
        }
    }
}
