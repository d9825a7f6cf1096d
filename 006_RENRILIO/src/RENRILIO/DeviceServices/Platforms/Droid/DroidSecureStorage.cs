/*
 * Android secure storage wrapper over MAUI SecureStorage. It traces each call by key and hands
 * reads and writes to the job scheduler with the shared default repeat count. Key failures are
 * translated. A read that hits InvalidKeyException deletes the entry and raises
 * SecureStorageInvalidKeyException. A write that hits UnrecoverableKeyException raises
 * SecureStorageException.
 */
using RENRILIO.Exceptions;
using Java.Security;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Storage;
using RENRILIO.Application;
using RENRILIO.DeviceServices.Exceptions;
using RENRILIO.DeviceServices.Managers;
using RENRILIO.Extensions;
using RENRILIO.Reporting;

namespace RENRILIO.DeviceServices.Platforms.Droid;

public class DroidSecureStorage : ISecureStorage
{
    private readonly IJobScheduler jobScheduler;

    public DroidSecureStorage(IJobScheduler jobScheduler)
    {
        this.jobScheduler = jobScheduler;
    }

    public async Task<string> GetAsync(string key)
    {
        RenrilioLogger.Trace<DroidSecureStorage>(("key", key));

        try
        {
            return await jobScheduler.ScheduleRepetitiveWithCount(() => GetSecureStorageKeyAsync(key), RENRILIO.Common.Constants.SchedulerDefaultRepeatCount);
        }
        catch (InvalidKeyException exception)
        {
            // Deleting the unreadable entry means the next read of this key finds no value instead
            // of hitting the same key error.
            SecureStorage.Remove(key);
            throw new SecureStorageInvalidKeyException(exception);
        }
    }

    public async Task SetAsync(string key, string value)
    {
        RenrilioLogger.Trace<DroidSecureStorage>(("key", key));

        // The old entry is deleted before writing, so if the write then fails, the key has no
        // value at all.
        Remove(key);
        try
        {
            await jobScheduler.ScheduleRepetitiveWithCount(() => SetSecureStorageKeyAsync(key, value), RENRILIO.Common.Constants.SchedulerDefaultRepeatCount);
        }
        catch (UnrecoverableKeyException exception)
        {
            exception.ThrowThenHandle<DroidSecureStorage>();
            throw new SecureStorageException(exception);
        }
    }

    public bool Remove(string key)
    {
        RenrilioLogger.Trace<DroidSecureStorage>(("key", key));
        var result = SecureStorage.Remove(key);
        return result;
    }

    public void RemoveAll()
    {
        RenrilioLogger.Trace<DroidSecureStorage>();
        SecureStorage.RemoveAll();
    }

    private static async Task<string?> GetSecureStorageKeyAsync(string key)
    {
        var value = await SecureStorage.GetAsync(key);
        return value;
    }

    private async Task<bool> SetSecureStorageKeyAsync(string key, string value)
    {
        await SecureStorage.SetAsync(key, value);
        // Returns true only so the write has a result type to hand to the scheduler.
        return await Task.FromResult(true);
    }
}
