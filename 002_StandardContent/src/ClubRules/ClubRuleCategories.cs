/*
 * Twelve club rule categories stored as uint values 0 through 11, with Other as 0 and therefore
 * the default.
 */
namespace StandardContent.ClubRules
{
    public enum ClubRuleCategories : uint
    {
        Other = 0,
        Social = 1,
        Skill = 2,
        Object = 3,
        ArtAndMusic = 4,
        FoodAndDrink = 5,
        FunAndGames = 6,
        Hobbies = 7,
        HomeActivities = 8,
        KidActivities = 9,
        MischiefAndMayhem = 10,
        Outdoor = 11,
    }
}
