/*
 * Pairs a connection type with transaction info: read specifiers get the default description and
 * mode, and write specifiers carry the caller's info.
 */
using Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

namespace Eldeza.ModelsRepository.DataProvider.ConnectionSpecifiers;

/// <summary>
/// As a ref struct it cannot be boxed, stored in a class field, or captured by a lambda or an async
/// method.
/// </summary>
public readonly ref struct ConnectionSpecifier
{
    public static ConnectionSpecifier CreateReadConnectionSpecifier()
    => new(new TransactionInfo(TransactionDescription.Default, TransactionMode.Default), ConnectionType.Read);
    public static ConnectionSpecifier CreateWriteConnectionSpecifier(TransactionInfo info) => new(info, ConnectionType.Write);
    private ConnectionSpecifier(TransactionInfo info, ConnectionType connectionType)
    {
        TransactionInfo = info;
        ConnectionType  = connectionType;
    }

    public ConnectionType ConnectionType { get; }

    public TransactionInfo TransactionInfo { get; }
}
