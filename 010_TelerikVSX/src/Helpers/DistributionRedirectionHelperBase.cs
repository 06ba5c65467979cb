/*
 * Works out whether a project's main assembly reference points to a solution-based distribution
 * and, if so, which discovered distribution it is redirected to. The three public properties share
 * one lazy initialization: the first read of any of them runs Initialize, which sets the token and
 * both flags. Subclasses can override token creation and Initialize, and can set results through
 * the protected setters. GetMainAssemblyLoadInfo reads load information from the redirected token
 * when there is one, otherwise from the project's main assembly.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.DistributionListing.DistributionDiscovery;
using Telerik.VSX.Internal.ProjectManagement;

namespace Telerik.VSX.Helpers
{
    public abstract class DistributionRedirectionHelperBase
    {
        private DistributionToken redirectedDistributionToken;
        private bool isInitialized = false;
        /// <summary>
        /// These defaults stand when Initialize returns early: installed and not redirected.
        /// </summary>
        private bool isDistributionInstalled = true;
        private bool isDistributionRedirected = false;

        public DistributionRedirectionHelperBase(IProjectWrap project, DistributionSearcher distributionSearcher)
        {
            this.Project = project;
            this.DistributionSearcher = distributionSearcher;
        }

        /// <summary>
        /// isInitialized is set only after Initialize returns, so a throwing Initialize is retried
        /// on the next read.
        /// </summary>
        public DistributionToken RedirectedDistributionToken
        {
            get
            {
                if (!this.isInitialized)
                {
                    this.Initialize();
                    this.isInitialized = true;
                }

                return this.redirectedDistributionToken;
            }
            protected set
            {
                this.redirectedDistributionToken = value;
            }
        }

        public bool IsDistributionRedirected
        {
            get
            {
                if (!this.isInitialized)
                {
                    this.Initialize();
                    this.isInitialized = true;
                }

                return this.isDistributionRedirected;
            }
            protected set
            {
                this.isDistributionRedirected = value;
            }
        }

        public bool IsDistributionInstalled
        {
            get
            {
                if (!this.isInitialized)
                {
                    this.Initialize();
                    this.isInitialized = true;
                }

                return this.isDistributionInstalled;
            }
            protected set
            {
                this.isDistributionInstalled = value;
            }
        }

        protected IProjectWrap Project { get; private set; }

        protected DistributionSearcher DistributionSearcher { get; private set; }

        public virtual string GetMainAssemblyLoadInfo()
        {
            // Stays empty when there is no redirection and the main assembly cannot be resolved.
            string loadInfo = string.Empty;
            if (this.IsDistributionRedirected)
            {
                loadInfo = this.RedirectedDistributionToken.GetLoadInformation();
            }
            else
            {
                var mainAssemblyReference = this.Project.GetMainAssemblyReference();
                var mainAssembly = mainAssemblyReference == null ? null : mainAssemblyReference.GetAssemblyReference();
                if (mainAssembly != null)
                {
                    loadInfo = mainAssembly.LoadInformation;
                }
            }

            return loadInfo;
        }

        /// <summary>
        /// Returns null when there is no main reference, when the reference does not resolve, or
        /// when its load information is empty. Otherwise the token is built from that load
        /// information.
        /// </summary>
        protected virtual DistributionToken CraeteDistributionToken()
        {
            var mainAssemblyReference = this.Project.GetMainAssemblyReference();
            if (mainAssemblyReference == null)
            {
                return null;
            }

            var mainAssembly = mainAssemblyReference.GetAssemblyReference();
            if (mainAssembly == null || string.IsNullOrEmpty(mainAssemblyReference.LoadInformation))
            {
                return null;
            }

            return this.DistributionSearcher.DistributionTokenFactory.CreateCustomDistributionToken(mainAssemblyReference.LoadInformation);
        }

        protected virtual void Initialize()
        {
            var currentDistributionToken = this.CraeteDistributionToken();
            // A missing or non-solution-based token leaves the defaults unchanged.
            if (currentDistributionToken == null || !currentDistributionToken.IsSolutionBased)
            {
                return;
            }

            IList<DistributionToken> distributions = this.DistributionSearcher.GetDistributions();
            // The first compatible token in discovery order wins.
            var matchingDistribution = distributions.FirstOrDefault(x => x.IsCompatible(currentDistributionToken));
            if (matchingDistribution != null)
            {
                this.redirectedDistributionToken = matchingDistribution;
                this.isDistributionRedirected = true;
            }
            else
			{
                // A solution-based distribution with no compatible match is reported as not
                // installed.
                this.isDistributionInstalled = false;
            }
        }
    }
}
