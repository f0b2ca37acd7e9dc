/*
 * Holds tags of its own type and has no query method of its own. The public copy constructor and
 * Clone copy the base tag data into a new instance.
 */
namespace Wizard
{
    public class PlayDiscardTagCollection : TagCollection
    {
        public PlayDiscardTagCollection()
        {
        }
        public PlayDiscardTagCollection(PlayDiscardTagCollection tagCollection)
            : base(tagCollection)
        {
        }

        public override TagCollection Clone()
        {
            return new PlayDiscardTagCollection(this);
        }

    }
}
