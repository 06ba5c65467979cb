/*
 * Looks up the user's subscriptions that have expired or will expire soon, and decides which to
 * warn about again. The saved login is read once and, if credentials are present, the products
 * service is asked with a 30-day look-back and a 30-day look-ahead; the answer is cached. Each
 * list property drops products warned within the user's check interval and splits the rest by days
 * remaining: zero or more is expiring, below zero is expired. The matching Save method stamps
 * those products with the current UTC time in the license check settings, which holds them back
 * until the interval passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.VSX.Helpers;
using Telerik.VSX.Notifications.Models.Immutable;
using Telerik.VSX.Notifications.Serialization.SubscriptionManagement;
using Telerik.VSX.SystemWrappers;
using Telerik.VSX.UserSettings;
using Telerik.VSX.WebServices;
using Telerik.WebSite.DataContracts;
using Telerik.WebSite.DataContracts.Subscription;

namespace Telerik.VSX.SubscriptionManagement
{
    /// <summary>
    /// Asks the web service for the signed-in user's subscriptions that expire soon or expired
    /// lately, and leaves out those the user was warned about within the subscription check
    /// interval (in days). Without saved credentials there is nothing to ask about.
    /// </summary>
    public class SubscriptionNotificationManager
    {
        private static readonly TimeSpan ExpiredLookBack = TimeSpan.FromDays(30);
        private static readonly TimeSpan ExpiringLookAhead = TimeSpan.FromDays(30);

        private readonly LicenseCheckSettings settings;
        private readonly ProductsService productsService;
        private readonly ILoginDataPersister loginDataPersister;
        private readonly CommonUserSettings userSettings;
        private readonly IDateTimeProvider dateTimeProvider;

        /// <summary>
        /// Null until first needed, then fixed for the object's lifetime: either the service's
        /// answer, or an empty array when no credentials are saved or the service returns null.
        /// </summary>
        private IList<SubscriptionRemainder> remainders;

        public SubscriptionNotificationManager(LicenseCheckSettings settings)
            : this(settings, ProductsService.Instance, new LoginDataPersister(), new CommonUserSettings(), new DateTimeProvider())
        {
        }

        public SubscriptionNotificationManager(
            LicenseCheckSettings settings,
            ProductsService productsService,
            ILoginDataPersister loginDataPersister,
            CommonUserSettings userSettings,
            IDateTimeProvider dateTimeProvider)
        {
            this.settings = settings;
            this.productsService = productsService;
            this.loginDataPersister = loginDataPersister;
            this.userSettings = userSettings;
            this.dateTimeProvider = dateTimeProvider;
        }

        public IList<SubscriptionExpirationModel> ExpiringSubscriptionRemainders
        {
            get
            {
                return this.GetDueRemainders()
                    .Where(r => this.GetDaysRemaining(r) >= 0)
                    .Select(r => new SubscriptionExpirationModel(r.ProductName, this.GetDaysRemaining(r)))
                    .ToList();
            }
        }

        public IList<SubscriptionExpirationModel> ExpiredSubscriptionRemainders
        {
            get
            {
                return this.GetDueRemainders()
                    .Where(r => this.GetDaysRemaining(r) < 0)
                    .Select(r => new SubscriptionExpirationModel(r.ProductName, this.GetDaysRemaining(r)))
                    .ToList();
            }
        }

        public void SaveExpiringSubscriptionRemainders()
        {
            this.SaveWarnings(this.ExpiringSubscriptionRemainders);
        }

        public void SaveExpiredSubscriptionRemainders()
        {
            this.SaveWarnings(this.ExpiredSubscriptionRemainders);
        }

        private int GetDaysRemaining(SubscriptionRemainder remainder)
        {
            // Counts from the start of today in UTC and floors the result. An expiry 2.5 days
            // after midnight gives 2. One at 06:00 yesterday gives -0.75, which floors to -1 and
            // counts as expired. One earlier today still gives 0 and counts as expiring.
            return (int)Math.Floor((remainder.ExpirationDate.ToUniversalTime() - this.dateTimeProvider.UtcNow.Date).TotalDays);
        }

        private IEnumerable<SubscriptionRemainder> GetDueRemainders()
        {
            // The setting is in days. With 7, a product warned 6 days ago is held back and one
            // warned 8 days ago is due, as is any product with no stored check.
            var interval = TimeSpan.FromDays(this.userSettings.SubscriptionCheckInterval);
            return this.GetRemainders().Where(r =>
            {
                // Checks are matched to products by exact, case-sensitive name, and the first
                // match is used.
                var check = this.settings.SubscriptionExpirationChecks.FirstOrDefault(c => c.LicenseName == r.ProductName);
                return check == null || this.dateTimeProvider.UtcNow - check.LastWarned.ToUniversalTime() >= interval;
            });
        }

        private IList<SubscriptionRemainder> GetRemainders()
        {
            if (this.remainders == null)
            {
                UserCredential user = this.loginDataPersister.ReadLoginData();
                this.remainders = UserCredentialsHelper.AreUserCredentialsAvailable(user)
                    ? this.productsService.GetSubscriptionRemainders(user, ExpiredLookBack, ExpiringLookAhead) ?? new SubscriptionRemainder[0]
                    : new SubscriptionRemainder[0];
            }

            return this.remainders;
        }

        private void SaveWarnings(IEnumerable<SubscriptionExpirationModel> warned)
        {
            foreach (var model in warned)
            {
                var check = this.settings.SubscriptionExpirationChecks.FirstOrDefault(c => c.LicenseName == model.Name);
                // A product warned for the first time gets a new entry; otherwise the existing
                // entry is updated in place.
                if (check == null)
                {
                    check = new SubscriptionExpirationCheck { LicenseName = model.Name };
                    this.settings.SubscriptionExpirationChecks.Add(check);
                }

                check.LastWarned = this.dateTimeProvider.UtcNow;
            }

            // Saved once after all stamps, even when nothing was warned.
            this.settings.Save();
        }
    }
}
