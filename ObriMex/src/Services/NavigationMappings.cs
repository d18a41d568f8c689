/*
 * Keeps Mapping entries keyed by view model type and answers four lookups on them: the view type,
 * the public flag, the root flag, and whether a plan type blocks the view model. Mappings are
 * immutable and are stored by Add under their ViewModel. Unregistered types give false for both
 * flags, false for blocking and null for the view.
 */
using System;
using System.Collections.Generic;
using ObriMex.Models;

namespace ObriMex.Services
{
    public class NavigationMappings
    {
        Dictionary<Type, Mapping> mappings;

        public NavigationMappings()
        {
            this.mappings = new Dictionary<Type, Mapping>();
        }

        public void Add(Mapping config)
        {
            if (this.mappings != null && config != null)
            {
                // Dictionary.Add throws ArgumentException when the same ViewModel is registered
                // twice, and ArgumentNullException when ViewModel is null. A null config is
                // ignored.
                this.mappings.Add(config.ViewModel, config);
            }
        }

        public bool IsPublicViewModel(Type viewModel)
        {
            return mappings.ContainsKey(viewModel) && mappings[viewModel].IsPublicViewModel;
        }

        public bool IsRootViewModel(Type viewModel)
        {
            return mappings.ContainsKey(viewModel) && mappings[viewModel].IsRootViewModel;
        }

        /// <summary>
        /// Blocking inverts the availability flag for the given plan. For example, a mapping built
        /// with availableForPrepaid false returns true for PlanType.Prepaid. Plan values other than
        /// the three listed are never blocked.
        /// </summary>
        public bool BlockedViewModel(Type viewModel, PlanType plan)
        {
            if (mappings.ContainsKey(viewModel))
            {
                switch (plan)
                {
                    case PlanType.Prepaid:
                        return !mappings[viewModel].AvailableForPrepaid;
                    case PlanType.Controlled:
                        return !mappings[viewModel].AvailableForControlled;
                    case PlanType.Regular:
                        return !mappings[viewModel].AvailableForRegular;
                    default:
                        return false;
                }
            }
            else
                return false;
        }

        public Type GetView(Type viewModel)
        {
            if (mappings.ContainsKey(viewModel))
            {
                return mappings[viewModel].View;
            }

            return null;
        }
    }

    public class Mapping
    {
        /// <summary>
        /// View model
        /// </summary>
        /// <value>The type of the view model.</value>
        public Type ViewModel { get; }
        /// <summary>
        /// View 
        /// </summary>
        /// <value>The type of the view.</value>
        public Type View { get; }

        public bool IsPublicViewModel { get; }

        public bool IsRootViewModel { get; }

        public bool AvailableForPrepaid { get; }
        public bool AvailableForControlled { get; }
        public bool AvailableForRegular { get; }

        /// <summary>
        /// Availability defaults to true for all three plan types, while the public and root flags
        /// default to false. A mapping given only its two types is therefore reachable on every
        /// plan, not public and not a root.
        /// </summary>
        public Mapping(Type viewModel, Type view, bool availableForPrepaid = true, bool availableForControlled = true, bool availableForRegular = true, bool isPublicViewModel = false, bool isRootViewModel = false)
        {
            this.ViewModel = viewModel;
            this.View = view;
            this.IsPublicViewModel = isPublicViewModel;
            this.IsRootViewModel = isRootViewModel;
            this.AvailableForPrepaid = availableForPrepaid;
            this.AvailableForControlled = availableForControlled;
            this.AvailableForRegular = availableForRegular;
        }
    }
}
