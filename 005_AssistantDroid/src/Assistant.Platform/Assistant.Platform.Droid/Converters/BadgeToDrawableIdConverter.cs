/*
 * Maps payment and link badges to their drawable resource ids.
 */
using Assistant.Data.Enums;
using RENRILIO.Converters;

namespace Assistant.Droid.Converters
{
    public class BadgeToDrawableIdConverter
        : GenericConverter<Badges, int>
    {
        public BadgeToDrawableIdConverter()
            : base(Convert)
        {
        }

        private static int Convert(Badges badge)
        {
            // Four badges have icons. Any other value yields -1, which callers must treat as "no
            // drawable" rather than as a resource id.
            return badge switch
            {
                Badges.WeChatPayment => Resource.Drawable.badge_wechat,
                Badges.CashPayment => Resource.Drawable.badge_cash,
                Badges.AliPayment => Resource.Drawable.badge_ali,
                Badges.WxaAttached => Resource.Drawable.badge_wxa_link,
                _ => -1
            };
        }
    }
}
