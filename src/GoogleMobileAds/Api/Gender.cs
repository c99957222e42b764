namespace GoogleMobileAds.Api
{
    // Specifies a publisher user's gender values.
    public enum Gender
    {
        // The publisher user's gender is unknown.
        Unknown = 0,

        // The publisher user's gender is male.
        Male = 1,

        // The publisher user's gender is female.
        Female = 2
    }
}
