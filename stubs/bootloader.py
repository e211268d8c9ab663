#!/usr/bin/env python3
"""Stand-in for the chip: the USART boot loader of an STM32F407 or STM32F100 (not part of the program).

Opens a pseudo-terminal in raw mode, links its slave at the path given, and answers there as the
boot loader does, on a flash image of its own that starts erased (0xFF). Prints the address when
a Go command leaves the boot loader.

    python3 stubs/bootloader.py /tmp/ttySTM32           # STM32F407: 1 MB, 12 sectors
    python3 stubs/bootloader.py /tmp/ttySTM32 STM32F100 # STM32F100: 128 KB, 1 KB pages
"""
import os
import pty
import signal
import sys
import tty

ACK = 0x79
NACK = 0x1F
FLASH = 0x08000000
KB = 1024
CHIPS = {
    "STM32F407": dict(sectors=[16 * KB] * 4 + [64 * KB] + [128 * KB] * 7, version=0x31, pid=0x0413, erase=0x44),
    "STM32F100": dict(sectors=[KB] * 128, version=0x22, pid=0x0420, erase=0x43),
}


class Reset(Exception):
    """The chip resets and waits for the sync byte again."""


def xor(data):
    result = 0
    for b in data:
        result ^= b
    return result


class BootLoader:
    def __init__(self, fd, chip):
        self.fd = fd
        self.chip = CHIPS[chip]
        self.starts = []
        offset = 0
        for size in self.chip["sectors"]:
            self.starts.append(offset)
            offset += size
        self.flash = bytearray(b"\xff" * offset)
        self.write_protected = set()
        self.readout_protected = False
        self.commands = {0x01: self.get_version, 0x02: self.get_id, 0x11: self.read, 0x31: self.write,
                         0x21: self.go, self.chip["erase"]: self.erase, 0x63: self.write_protect,
                         0x73: self.write_unprotect, 0x82: self.readout_protect, 0x92: self.readout_unprotect}

    def get(self, count):
        data = b""
        while len(data) < count:
            data += os.read(self.fd, count - len(data))
        return data

    def put(self, *data):
        os.write(self.fd, bytes(data))

    def sector(self, offset):
        return max(i for i, start in enumerate(self.starts) if start <= offset)

    def run(self):
        while True:
            while self.get(1)[0] != 0x7F:
                pass
            self.put(ACK)
            try:
                while True:
                    self.command()
            except Reset:
                pass

    def command(self):
        code = self.get(1)[0]
        if code == 0x7F:
            self.put(NACK)
        elif self.get(1)[0] != code ^ 0xFF or code not in self.commands:
            self.put(NACK)
        elif self.readout_protected and code in (0x11, 0x31, 0x21, 0x43, 0x44):
            self.put(NACK)
        else:
            self.commands[code]()

    def get_version(self):
        self.put(ACK, self.chip["version"], 0x00, 0x00, ACK)

    def get_id(self):
        self.put(ACK, 0x01, self.chip["pid"] >> 8, self.chip["pid"] & 0xFF, ACK)

    def address(self):
        """Takes an address and its XOR; returns its offset in flash, or None after a NACK."""
        self.put(ACK)
        frame = self.get(5)
        address = int.from_bytes(frame[:4], "big") - FLASH
        if xor(frame[:4]) != frame[4] or not 0 <= address < len(self.flash):
            self.put(NACK)
            return None
        self.put(ACK)
        return address

    def read(self):
        offset = self.address()
        if offset is None:
            return
        count = self.get(2)
        end = offset + count[0] + 1
        if count[1] != count[0] ^ 0xFF or end > len(self.flash):
            self.put(NACK)
            return
        self.put(ACK, *self.flash[offset:end])

    def write(self):
        offset = self.address()
        if offset is None:
            return
        count = self.get(1)
        data = self.get(count[0] + 1)
        end = offset + len(data)
        if (self.get(1)[0] != xor(count + data) or end > len(self.flash)
                or set(range(self.sector(offset), self.sector(end - 1) + 1)) & self.write_protected):
            self.put(NACK)
            return
        for i, b in enumerate(data):
            self.flash[offset + i] &= b
        self.put(ACK)

    def go(self):
        offset = self.address()
        if offset is None:
            return
        print("Go 0x%08X" % (FLASH + offset), flush=True)
        while True:
            self.get(1)

    def erase(self):
        self.put(ACK)
        width = 2 if self.chip["erase"] == 0x44 else 1
        head = self.get(width)
        count = int.from_bytes(head, "big")
        if count == (1 << 8 * width) - 1:
            sectors = range(len(self.starts))
            valid = self.get(1)[0] == 0x00
        else:
            numbers = self.get(width * (count + 1))
            sectors = [int.from_bytes(numbers[i:i + width], "big") for i in range(0, len(numbers), width)]
            valid = self.get(1)[0] == xor(head + numbers) and max(sectors) < len(self.starts)
        if not valid or set(sectors) & self.write_protected:
            self.put(NACK)
            return
        for s in sectors:
            end = self.starts[s] + self.chip["sectors"][s]
            self.flash[self.starts[s]:end] = b"\xff" * (end - self.starts[s])
        self.put(ACK)

    def write_protect(self):
        self.put(ACK)
        count = self.get(1)
        sectors = self.get(count[0] + 1)
        if self.get(1)[0] != xor(count + sectors) or max(sectors) >= len(self.starts):
            self.put(NACK)
            return
        self.write_protected |= set(sectors)
        self.put(ACK)
        raise Reset

    def write_unprotect(self):
        self.put(ACK, ACK)
        self.write_protected.clear()
        raise Reset

    def readout_protect(self):
        self.put(ACK, ACK)
        self.readout_protected = True
        raise Reset

    def readout_unprotect(self):
        self.put(ACK, ACK)
        self.readout_protected = False
        self.flash[:] = b"\xff" * len(self.flash)
        raise Reset


def main():
    path = sys.argv[1]
    chip = sys.argv[2] if len(sys.argv) > 2 else "STM32F407"
    master, slave = pty.openpty()
    tty.setraw(slave)
    if os.path.lexists(path):
        os.unlink(path)
    os.symlink(os.ttyname(slave), path)
    signal.signal(signal.SIGTERM, lambda *_: sys.exit(0))
    try:
        BootLoader(master, chip).run()
    finally:
        os.unlink(path)


if __name__ == "__main__":
    main()
