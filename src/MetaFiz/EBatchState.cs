/*
 * Protobuf-serializable lifecycle states of a beer batch: at market, brewing stages, storage, and
 * the ways a batch leaves play.
 */
using System;
using ProtoBuf;

namespace MetaFiz
{
    [Serializable]
    [ProtoContract]
    public enum EBatchState
    {
        Unknown,
        AtMarket,
        WaitingToBegin,
        Cleaning,
        MashingBoiling,
        Fermenting,
        Packaging,
        PromptForAction,
        InStorage,
        SoldOut,
        Expired,
        RemovedByUser,
        EnteredInEvent,
    }
}
