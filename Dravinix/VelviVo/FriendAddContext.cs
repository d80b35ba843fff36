/*
 * Adds four bindable values to a friend row for finding and adding players: a recommendation
 * reason, whether a request may be sent, the text of the request's result, and whether the row
 * shows. As in the base row, each property only reads and writes its own private binding field, so
 * setting a property is what pushes the value to the bound view.
 */
namespace VelviVo
{
    /// <summary>
    /// One player found, recommended or blocked, with whether a friend request can go to them.
    /// </summary>
    public class FriendAddContext : FriendContext
    {
        private readonly UIBinding.Property<string> _privateRecommendReasonProperty = new UIBinding.Property<string>();
        /// <summary>
        /// Backs CanApply; the view decides from it whether the request action is offered.
        /// </summary>
        private readonly UIBinding.BoolProperty _privateCanApplyProperty = new UIBinding.BoolProperty();
        private readonly UIBinding.Property<string> _privateApplyResultProperty = new UIBinding.Property<string>();
        private readonly UIBinding.BoolProperty _privateVisibleProperty = new UIBinding.BoolProperty();

        public string RecommendReason
        {
            get { return _privateRecommendReasonProperty.GetValue(); }
            set { _privateRecommendReasonProperty.SetValue(value, false); }
        }

        public bool CanApply
        {
            get { return _privateCanApplyProperty.GetValue(); }
            set { _privateCanApplyProperty.SetValue(value, false); }
        }

        public string ApplyResult
        {
            get { return _privateApplyResultProperty.GetValue(); }
            set { _privateApplyResultProperty.SetValue(value, false); }
        }

        public bool Visible
        {
            get { return _privateVisibleProperty.GetValue(); }
            set { _privateVisibleProperty.SetValue(value, false); }
        }
    }
}
